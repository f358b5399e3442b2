/*
 * Ready scene shown before each round. The first Load activates the dontDestroy objects, zeroes
 * the high-score label and stops the looping sound; later loads reset GameManager instead. Every
 * Load preloads the main game and starts the tap prompt. Begin enables the prompt and calls
 * GameManager.Ready, and the firstTab event, subscribed in Start, ends the prompt through Play.
 */
using UnityEngine;
using Holoville.HOTween;

class Ready : Scene
{
    public TabToStart tabToStart;
    public GameObject[] dontDestroy;
    float time;
    public float readyTime = 3f;
    /// <summary>
    /// Separates the first visit from later retries, which take the Reset branch.
    /// </summary>
    bool isFirst = true;

    public override void Load()
    {
        base.Load();
        Player.instance.SetScoreLabelVisible(true);
        if (isFirst)
        {
            isFirst = false;
            for (int i = 0; i < dontDestroy.Length; i++)
            {
                dontDestroy[i].SetActive(true);
            }
            Player.instance.highScoreText.number = 0;
            SmoothAudio.stopLoop();
        }
        else
        {
            GameManager.instance.Reset();
        }
        GameManager.instance.PreloadMain();
        tabToStart.Begin();
    }

    protected override void Start()
    {
        base.Start();
        GameManager.instance.firstTab += Play;
    }

    public override void Begin()
    {
        base.Begin();
        tabToStart.enabled = true;
        GameManager.instance.Ready();
    }

    /// <summary>
    /// Runs on GameManager's firstTab event; disabling the component also stops the prompt's
    /// Update.
    /// </summary>
    void Play()
    {
        tabToStart.End();
        tabToStart.enabled = false;
    }

    protected override void Update()
    {
        base.Update();
    }
}
