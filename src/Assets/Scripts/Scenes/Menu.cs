/*
 * Menu scene. Start builds the rating link from APP_ID, picking one of two link formats by the
 * parsed iOS major version. Load starts a looping sound, and Begin shows a banner ad and starts
 * interstitial requests.
 */
using UnityEngine;
using Holoville.HOTween;

class Menu : Scene
{
    public string APP_ID = "YOUR_APP_ID";
    string appUrl;

    public Vector2 relaxTimeBoundry = new Vector2(1f, 5f);
    public AudioClip flySE;

    protected override void Start()
    {
        base.Start();
        // Major version 7 and above get the shorter format; anything lower, including 0 from a
        // failed parse, gets the older format.
        if (iOSVersion >= 7f)
        {
            appUrl = string.Format("itms-apps://itunes.apple.com/app/id{0}", APP_ID);
        }
        else
        {
            appUrl = string.Format("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id={0}", APP_ID);
        }
    }

    /// <summary>
    /// Removes the "iPhone OS " prefix and parses the text before the first dot, so "iPhone OS 7.1"
    /// gives 7. When the text doesn't parse, TryParse sets ver to 0, which overrides the -1 start
    /// value.
    /// </summary>
    public static float iOSVersion
    {
        get
        {
            float ver = -1f;
            string opSystem = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
            int dot = opSystem.IndexOf('.');
            float.TryParse(dot > 0 ? opSystem.Substring(0, dot) : opSystem, out ver);
            return ver;
        }
    }

    public override void Load()
    {
        base.Load();
        SmoothAudio.PlayLoop(flySE);
    }

    public void ChangeToReady()
    {
        SceneChange.instance.ChangeTo("Ready");
    }

    public void ShowGameCenter()
    {
    }

    public void BeginRate()
    {
        Application.OpenURL(appUrl);
    }

    public override void Begin()
    {
        base.Begin();
        Debug.Log("show banner ad: ");
        AdManager.instance.ShowBannerAd();
        AdManager.instance.BeginRequestInterstitals();
    }

}
