/*
 * Shares the player's score to social platforms. A button click calls ShareContent, which stores
 * the chosen ShareStatus, flashes a hint and notifies the SharePart. ContinueShare then either
 * authorizes the platform or goes straight to CaptureAndShare, which builds the message, takes a
 * screenshot for image platforms and posts it. status is shared by these steps, so ContinueShare
 * needs an earlier ShareContent. Platform callbacks wired in Start finish the share.
 */
using UnityEngine;
using System.Collections;
using UniShare;
using System.Text;
using PathologicalGames;

/// <summary>
/// Pairs an inspector button with the platform it shares to.
/// </summary>
[System.Serializable]
public class ShareStatus
{
    public tk2dUIItem btn;
    public PlatformType plat;
}

class Share : MonoBehaviour
{
    private const string pre_ch = "我今天帮助了 ";
    private const string aft_ch = " 个人，你也试一下吧！";
    private const string pre_en = "I helped ";
    private const string aft_en = " people, can you do better than me?";
    /// <summary>
    /// Prefix and suffix chosen by SetShareTxt; a platform not listed there keeps the previous
    /// pair.
    /// </summary>
    string pre = string.Empty;
    string aft = string.Empty;

    public string appUrl = "https://itunes.apple.com/us/app/packing-eggs/idYOUR_APP_ID?mt=8";
    public ShareStatus weixin;
    public ShareStatus sinaWeibo;
    public ShareStatus twitter;
    public ShareStatus fb;
    public float flashCycle = 1.0f;

    /// <summary>
    /// Set only when ContinueShare starts and cleared in Finished, so a second share is blocked
    /// while one runs.
    /// </summary>
    bool isSharing;
    StringBuilder sb;
    private ShareStatus status;
    [HideInInspector]
    public SharePart part;
    public tk2dSprite hint;
    Flash flash;

    void Awake()
    {
        sb = new StringBuilder();
    }

    void Start()
    {
        // Message callbacks end the share in Finished; authorization callbacks either go on to the
        // capture or end the share on failure.
        SinaWeibo.instance.OnCallBack += onMessageCallBack;
        SinaWeibo.instance.OnOauthCallBack += OnOauthCallBack;
        Twitter.instance.OnCallBack += onMessageCallBack;
        Twitter.instance.OnOauthCallBack += OnOauthCallBack;
        Facebook.instance.OnCallBack += onMessageCallBack;
        Facebook.instance.OnOauthCallBack += OnOauthCallBack;

        Weixin.instance.OnCallBack += onMessageCallBack;

        // Each handler passes its own ShareStatus field, so every button shares to its own
        // platform.
        weixin.btn.OnClick += delegate
        {
            ShareContent(weixin);
        };
        sinaWeibo.btn.OnClick += delegate
        {
            ShareContent(sinaWeibo);
        };
        twitter.btn.OnClick += delegate
        {
            ShareContent(twitter);
        };
        fb.btn.OnClick += delegate
        {
            ShareContent(fb);
        };

        // flash drives the hint's alpha, and Update advances it every frame.
        flash = new Flash(hint, flashCycle);
    }

    void OnOauthCallBack(PlatformType pType, bool success)
    {
        if (success)
        {
            ReadyToShare();
        }
        else
        {
            Finished();
        }
    }

    void ReadyToShare()
    {
        StartCoroutine(CaptureAndShare());
    }

    IEnumerator CaptureAndShare()
    {
        SetShareTxt();
        Debug.Log("caputure &share: " + status.plat);
        // Every platform except Tencent takes the screenshot path.
        if (status.plat != PlatformType.Tencent)
        {
            string imgPath = Application.persistentDataPath + "/capture.png";
            // The old capture is deleted first, so the wait below sees only the new file.
            System.IO.File.Delete(imgPath);
            Application.CaptureScreenshot("capture.png");
            // Polls once per frame until the screenshot file appears on disk.
            while (!System.IO.File.Exists(imgPath))
            {
                yield return null;
            }
            Debug.Log("capture finished");

            part.OnCaptureFinish();
            // The link goes after the score text: prefix, score, suffix, then appUrl.
            sb.Append(appUrl);
            string txt = sb.ToString();

            switch (status.plat)
            {
                case PlatformType.SinaWeibo:
                    SinaWeibo.instance.ShareWithImage(txt, imgPath);
                    break;

                case PlatformType.Twitter:
                    Twitter.instance.ShareWithImage(txt, imgPath);
                    break;

                case PlatformType.Facebook:
                    Facebook.instance.UploadPhoto(txt, imgPath);
                    break;
            }
        }
        else
        {
            // This branch sends the text without the link, which is passed as a separate argument.
            SetShareTxt();
            Weixin.instance.Share(sb.ToString(), string.Empty, null, appUrl, WXScene.WXSceneTimeline);
        }
    }

    /// <summary>
    /// 设置分享文字
    /// </summary>
    private void SetShareTxt()
    {
        switch (status.plat)
        {
            case PlatformType.SinaWeibo:
            case PlatformType.Tencent:
                pre = pre_ch;
                aft = aft_ch;
                break;

            case PlatformType.Facebook:
            case PlatformType.Twitter:
                pre = pre_en;
                aft = aft_en;
                break;
        }
        // Clearing the builder stops text piling up over repeated shares. For example, a score of
        // 12 on Twitter gives pre_en + "12" + aft_en.
        sb.Remove(0, sb.Length);
        sb.Append(pre);
        sb.Append(Player.instance.score);
        sb.Append(aft);
    }

    /// <summary>
    /// 调用分享
    /// </summary>
    public void ShareContent(ShareStatus status)
    {
        if (!isSharing)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                this.status = status;
                // 600 flashes keep the hint pulsing through a long wait. Without a network, it
                // flashes 3 times and no share state is set.
                FlashHint("sharing", 600);
                part.OnSharing();
            }
            else
            {
                FlashHint("nonetwork", 3);
            }
            hint.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 开始授权分享
    /// </summary>
    public void ContinueShare()
    {
        // Ignored while a share is running; status must already hold the platform chosen in
        // ShareContent.
        if (!isSharing)
        {
            isSharing = true;
            switch (status.plat)
            {
                case PlatformType.SinaWeibo:
                    // A bound account skips authorization; otherwise OnOauthCallBack continues or
                    // ends the share.
                    if (SinaWeibo.instance.IsBinded)
                    {
                        ReadyToShare();
                    }
                    else
                    {
                        SinaWeibo.instance.Authorize();
                    }
                    break;

                case PlatformType.Twitter:
                    if (Twitter.instance.IsBinded)
                    {
                        ReadyToShare();
                    }
                    else
                    {
                        Twitter.instance.Authorize();
                    }
                    break;

                case PlatformType.Facebook:
                    if (Facebook.instance.IsBinded)
                    {
                        ReadyToShare();
                    }
                    else
                    {
                        Facebook.instance.Authorize();
                    }
                    break;

                // Tencent needs no authorization step here.
                case PlatformType.Tencent:
                    ReadyToShare();
                    break;
            }
        }
    }

    public void Close()
    {
        // After Close, ShareContent must run again before ContinueShare.
        status = null;
    }

    void onMessageCallBack(ResponseResult res)
    {
        print(res.description);

        // Only a Send result is logged as a success, but every response ends the share.
        if (res.returnType == ReturnType.Send)
        {
            Debug.Log("share success: " + status.plat);
        }

        Finished();
    }

    void Finished()
    {
        hint.gameObject.SetActive(false);
        flash.End();
        isSharing = false;
        part.OnFinish();
    }

    void FlashHint(string name, int times)
    {
        // Swaps the hint to the named sprite and restarts the flash count.
        hint.SetSprite(name);
        flash.Begin(times);
    }

    void Update()
    {
        flash.Update();
    }
}
