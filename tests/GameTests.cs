using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly string data = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        Application.persistentDataPath = data;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AudioListener.volume = 1f;
        Directory.Delete(data, true);
    }

    static Game Ready()
    {
        Game game = new Game();
        game.Do("play");
        game.Do("wait 2");
        return game;
    }

    static string RightSide(Game game)
    {
        return game.toilet.left.sex == game.guests[0].sex ? "left" : "right";
    }

    static string Lose(Game game)
    {
        game.Do(RightSide(game) == "left" ? "right" : "left");
        return game.Do("wait 2");
    }

    [Fact]
    public void MenuLoopsMusicShowsAdsAndBobsLogoHeads()
    {
        Game game = new Game();
        game.Run(0.3f);
        Assert.Contains(game.logo.heads, head => head.obj.position.y > 4f);
        game.Run(2f);
        Assert.All(game.logo.heads, head => Assert.Equal(4f, head.obj.position.y));
        Assert.Equal("== Menu", game.Screen());
        Assert.Contains("sound: play fly (loop)", log.ToString());
        Assert.Contains("ad: banner SmartBanner", log.ToString());
        Assert.Contains("ad: interstitial shown", log.ToString());
    }

    [Fact]
    public void MenuButtonsRateMoreAndMute()
    {
        Game game = new Game();
        game.Do("rate");
        game.Do("more");
        Assert.Contains("open url: itms-apps://", log.ToString());
        Assert.Contains("open url: https://play.google.com/", log.ToString());
        Assert.Equal("== Menu | muted", game.Do("mute"));
        Assert.Equal(0f, AudioListener.volume);
        game.Do("mute");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void PlayFadesToReadyWithSixGuestsFromTheLists()
    {
        Game game = new Game();
        Assert.Equal("== Menu", game.Do("play"));
        Assert.StartsWith("== Ready | score 0 | queue ", game.Do("wait 2"));
        Assert.Equal(6, game.guests.Select(guest => guest.face).Distinct().Count());
        Assert.All(game.guests, guest => Assert.Matches(guest.sex == Sex.Male ? "^M[1-5]$" : "^F[1-5]$", guest.face));
        Assert.Contains("sound: stop fly", log.ToString());
        Transform head = game.guests[0].transform;
        Vector3 position = head.position, scale = head.localScale;
        int blinks = 0;
        bool shown = game.tabToStart.start.activeSelf;
        for (int frame = 0; frame < 180; frame++)
        {
            game.Run(Game.FrameTime);
            blinks += game.tabToStart.start.activeSelf != shown ? 1 : 0;
            shown = game.tabToStart.start.activeSelf;
        }
        Assert.InRange(blinks, 3, 4);
        Assert.True(head.position.y != position.y || head.position.x != position.x || head.localScale.x != scale.x || head.localScale.y != scale.y);
    }

    [Fact]
    public void RightToiletScoresRefillsTheQueueAndCountsTheCombo()
    {
        Game game = Ready();
        game.Do("tap");
        string screen = null;
        for (int score = 1; score <= 9; score++)
        {
            string next = game.guests[1].face;
            screen = game.Do(RightSide(game));
            Assert.Contains("| score " + score + " |", screen);
            Assert.Equal(next, game.guests[0].face);
            Assert.Equal(6, game.guests.Count);
        }
        Assert.EndsWith("| combo 9", screen);
        Assert.EndsWith("| combo 0", game.Do("wait 2"));
        Assert.Matches("sound: Score[12]", log.ToString());
        Assert.Contains("sound: Do", log.ToString());
        Character first = game.guests[1], second = game.guests[2];
        first.transform.position = second.transform.position = Vector3.zero;
        game.queue.toToilet.AddGuest(first, new Vector3(3f, 3f, 0f));
        game.Run(Game.FrameTime * 3);
        game.queue.toToilet.AddGuest(second, new Vector3(3f, 3f, 0f));
        while (first.gameObject.activeSelf)
        {
            game.Run(Game.FrameTime);
        }
        game.Run(Game.FrameTime * 2);
        Assert.True(second.gameObject.activeSelf);
        game.Run(Game.FrameTime);
        Assert.False(second.gameObject.activeSelf);
    }

    [Fact]
    public void WrongToiletEndsTheGameAndTheBestIsKept()
    {
        Game game = Ready();
        game.Do("tap");
        game.Do(RightSide(game));
        Character head = game.guests[0];
        Assert.Contains("| wrong |", game.Do(RightSide(game) == "left" ? "right" : "left"));
        Assert.Equal(head.face + "A", head.GetComponent<tk2dSprite>().spriteName);
        Assert.Contains("shake& flash!", log.ToString());
        Assert.Equal("== GameOver | score 1 | best 1 | new", game.Do("wait 2"));
        game = Ready();
        game.Do("tap");
        Assert.Equal("== GameOver | score 0 | best 1", Lose(game));
    }

    [Fact]
    public void CountdownRunningOutEndsTheGame()
    {
        Game game = Ready();
        game.Do("tap");
        Assert.Contains("| late |", game.Do("wait 2.8"));
        Assert.StartsWith("== GameOver | score 0", game.Do("wait 2"));
    }

    [Fact]
    public void RetryResetsScoreQueueAndToilets()
    {
        Game game = Ready();
        game.Do("tap");
        game.Do(RightSide(game));
        game.toilet.Change();
        Lose(game);
        game.Do("retry");
        Assert.StartsWith("== Ready | score 0 | queue ", game.Do("wait 2"));
        Assert.Equal(6, game.guests.Count);
        Assert.Equal((Sex.Male, Sex.Female), (game.toilet.left.sex, game.toilet.right.sex));
        game.Do("tap");
        Assert.Contains("| score 1 |", game.Do(RightSide(game)));
    }

    [Fact]
    public void ShareToTwitterPostsTheScoreWithTheCapture()
    {
        Game game = Ready();
        game.Do("tap");
        game.Do(RightSide(game));
        Lose(game);
        Assert.EndsWith("| share panel", game.Do("share"));
        game.Do("twitter");
        game.Do("wait 1");
        string image = Path.Combine(data, "capture.png");
        Assert.Contains("Twitter post: I helped 1 people, can you do better than me?https://itunes.apple.com/us/app/packing-eggs/idYOUR_APP_ID?mt=8 [image " + image + "]", log.ToString());
        Assert.True(File.Exists(image));
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.EndsWith("| share panel | hint nonetwork", game.Do("twitter"));
    }

    [Fact]
    public void SpitIsSavedAndLaidAgainOnTheNextStart()
    {
        Game game = Ready();
        game.Do("tap");
        Lose(game);
        Transform shit = game.shits.transform.Cast<Transform>().Single();
        Transform again = new Game().shits.transform.Cast<Transform>().Single();
        Assert.Equal((Vector2)shit.position, (Vector2)again.position);
        Assert.Equal(shit.localEulerAngles.z, again.localEulerAngles.z);
        Assert.Equal(shit.GetComponent<tk2dSprite>().scale, again.GetComponent<tk2dSprite>().scale);
    }

    [Fact]
    public void BackKeyQuits()
    {
        new Game().Do("back");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void GuestRuleUnlocksOneGuestPastEachGoalUntilAllAreUnlocked()
    {
        Game game = Ready();
        List<string> unlocks = game.guestRule.supply.unlocks;
        game.guestRule.Check(15);
        Assert.Single(unlocks);
        game.guestRule.Check(16);
        game.guestRule.Check(16);
        Assert.Equal(2, unlocks.Count);
        game.guestRule.Check(26);
        game.guestRule.Check(36);
        game.guestRule.Check(46);
        Assert.Equal(4, unlocks.Count);
    }

    [Fact]
    public void TabRuleShortensTheCountdownEveryTenPointsDownToItsFloor()
    {
        Game game = Ready();
        game.Do("tap");
        List<float> times = new List<float>();
        game.tabRule.update += times.Add;
        game.tabRule.Check(5);
        for (int score = 10; score <= 200; score += 10)
        {
            game.tabRule.Check(score);
        }
        Assert.Equal(2.55f, times[0], 4);
        Assert.Equal(new[] { 0.5f }, times.Skip(11));
        game.queue.cd.Reset();
        Assert.Contains("| time 0.5 |", game.Screen());
    }

    [Fact]
    public void ToiletRuleSwapsTheToiletsAndResetPutsThemBack()
    {
        Game game = Ready();
        game.toiletRule.startP = 1f;
        game.toiletRule.Reset();
        game.toiletRule.Check(1);
        Assert.Equal((Sex.Female, Sex.Male, 3f), (game.toilet.left.sex, game.toilet.right.sex, game.toilet.left.pos.x));
        game.toiletRule.Reset();
        Assert.Equal((Sex.Male, Sex.Female, -3f), (game.toilet.left.sex, game.toilet.right.sex, game.toilet.left.pos.x));
    }
}
