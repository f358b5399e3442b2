/*
 * Game-over scene. Begin fills the score, the best score and the new-record flag from Player, then
 * plays every slide-in animation. Start must build the PartAnim tweens before any of them is
 * played. Retry moves to the Ready scene unless the share panel is busy, and requests a
 * full-screen ad in either case. Reset clears the share panel and hides the mask for a replay.
 */
using UnityEngine;
using Holoville.HOTween;

class GameOver : Scene, IReplay
{
    public PartAnim[] anims;
    public FontNum score;
    public FontNum bestScore;
    public GameObject newFlag;
    public SharePart part;
    public GameObject mask;

    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].Initial();
        }
    }

    public override void Load()
    {
        base.Load();
        // The in-game score label is hidden while this scene shows its own score.
        Player.instance.SetScoreLabelVisible(false);
    }

    public void Retry()
    {
        if (!part.isSharing)
        {
            SceneChange.instance.ChangeTo("Ready");
        }
        AdManager.instance.ShowFullScreenAd(0.2f);
    }

    public void Share()
    {
        part.PopBorder();
    }

    public override void Begin()
    {
        base.Begin();
        ShowWithAnim();
    }

    public void ShowWithAnim()
    {
        mask.SetActive(true);
        score.number = Player.instance.score;
        bool newHighScore = Player.instance.isHighScore;
        newFlag.SetActive(newHighScore);
        bestScore.number = Player.instance.bestScore;
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].Play();
        }
    }

    public void Reset()
    {
        part.Reset();
        mask.SetActive(false);
    }
}
