/*
 * Checks the rules behind the jobs: scoring and misses in one- and two-player runs, suns and black
 * holes, how many boosts a run gets, and the exact price boundary in the shop. It also covers how
 * loading handles an unknown ship or a save of another type, the best-score thresholds of the
 * milestone achievements, and when effects stay silent. Each test starts fresh through the base
 * class, and the theories run several cases through the same steps.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Delivery_APlanetScoresOnceForBothPlayersPackages()
    {
        Start();
        Do("play2", "wait 1", "tutorial");
        // Both players drop on one planet; it scores once, sets both the Done and Done2 flags, and
        // the run stays in two-player play.
        Deliver("tap", "tap2");
        Assert.Equal(1, Game.Score);
        Assert.True(Planet.Find("Done").GetComponent<Animator>().GetBool(Animator.StringToHash("Done")));
        Assert.True(Planet.Find("Done2").GetComponent<Animator>().GetBool(Animator.StringToHash("Done")));
        Assert.True(Up("TwoPlayersInGameScreen"));
    }

    [Fact]
    public void TwoPlayers_PlayerTwoWinsWhenPlayerOneMisses()
    {
        Start();
        Do("play2", "wait 1", "tutorial");
        // Only player two drops, so player one's miss names 2 as winner.
        Deliver("tap2");
        Until(() => Up("TwoPlayersGameOverScreen"));
        Assert.Equal("2", TextOf("TwoPlayersGameOverScreen", "WinnerText"));
    }

    [Fact]
    public void Miss_APackagePastTheBottomEndsTheRun()
    {
        Start();
        Do("play", "wait 1", "tutorial");
        // Tapping while the planet is still beyond x = 12 drops the package where no planet is;
        // within 0.8 s it falls past the bottom and ends the run with score 0.
        Until(() => Planet.gameObject.activeInHierarchy && Planet.position.x > 12);
        Do("tap", "wait 0.8");
        Assert.True(Up("GameOverScreen"));
        Assert.Equal(0, Game.Score);
    }

    [Fact]
    public void FakePlanet_PassesHarmlesslyButEndsTheRunWhenHit()
    {
        Start();
        Game.SetBestScore(3);
        Do("play");
        Until(() => Planet.gameObject.activeInHierarchy);
        // The score is raised to 11 once the planet is in; the first sun or black hole found is
        // left alone and must leave without ending the run.
        Game.Score = 11;
        Transform Fake = DeliverUntilFake();
        Until(() => !Fake.gameObject.activeInHierarchy);
        Assert.True(Up("InGameScreen"));
        // The next one is dropped on, which ends the run without adding to the score.
        Fake = DeliverUntilFake();
        int Score = Game.Score;
        DropOn(Fake);
        Assert.True(Up("GameOverScreen"));
        Assert.Equal(Score, Game.Score);
    }

    /// <summary>
    /// Best 20 gives no boosts even with 100 crystals, best 30 with 5 crystals gives none, and best
    /// 50 with 25 crystals gives 2, where one boost leaves 25 - 10 = 15.
    /// </summary>
    [Theory]
    [InlineData(20, 100, 0, 100)]
    [InlineData(30, 5, 0, 5)]
    [InlineData(50, 25, 2, 15)]
    public void Boosts_ComeFromBestScoreCappedByCrystals(int best, int crystalls, int boosts, int crystallsAfterBoost)
    {
        Start();
        Game.SetBestScore(best);
        Game.Crystalls = crystalls;
        Do("play");
        Assert.Equal(boosts, Game.BoostCount);
        Assert.Equal(boosts > 0, Up("BoostButton"));
        if (boosts > 0)
        {
            Do("boost");
        }
        Assert.Equal(crystallsAfterBoost, Game.Crystalls);
    }

    /// <summary>
    /// Zipper costs exactly 100: 99 buys nothing and keeps Stariee, 100 buys it and leaves 0, 101
    /// leaves 1.
    /// </summary>
    [Theory]
    [InlineData(99, false, 99)]
    [InlineData(100, true, 0)]
    [InlineData(101, true, 1)]
    public void Shop_BuysAShipOnlyWithEnoughCrystals(int crystalls, bool bought, int left)
    {
        Start();
        Game.Crystalls = crystalls;
        Do("shop", "ship Zipper");
        Assert.Equal(bought, Managers.shopManager.AllShips[1].Owned);
        Assert.Equal(bought ? "Zipper" : "Stariee", Managers.shopManager.CurrentShipName);
        Assert.Equal(left, Game.Crystalls);
    }

    [Fact]
    public void Load_AnUnknownCurrentShipFallsBackToStariee()
    {
        Start();
        // A saved ship name that matches no ship loads as Stariee, while the rest of the save,
        // here 40 crystals, still loads.
        Managers.shopManager.CurrentShipName = "Ghost";
        Game.Crystalls = 40;
        LoadSaveManager.SaveData();
        Start();
        Assert.Equal("Stariee", Managers.shopManager.CurrentShipName);
        Assert.Equal(40, Game.Crystalls);
    }

    [Fact]
    public void Load_RefusesASaveHoldingAnotherType()
    {
        // A dictionary is written as GameData.dat before the first Start, so loading meets an
        // unexpected type; it logs a SerializationException and keeps 0 crystals.
        using (FileStream File = System.IO.File.Create(Path.Combine(SaveFolder, "GameData.dat")))
        {
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(File, new Dictionary<string, int> { { "Crystalls", 999 } });
#pragma warning restore SYSLIB0011
        }
        Start();
        Assert.True(Logged("SerializationException: Unexpected type in save file"));
        Assert.Equal(0, Game.Crystalls);
    }

    [Fact]
    public void PlayGames_BestScoreMilestonesAtTheirThresholds()
    {
        Start();
        string[] Milestones = { "ACHIEVEMENT_ID_GOOD_START", "ACHIEVEMENT_ID_GOOD_ONE", "ACHIEVEMENT_ID_YOU_CAN_BETTER", "ACHIEVEMENT_ID_BEST_OF_THE_BEST" };
        // Pairs of best score and how many milestones, in order, are reported: each is passed only
        // above 10, 30, 50 and 100, so 10 reports none and 11 the first; reports are cleared
        // between cases.
        int[][] BestAndReached = { new[] { 10, 0 }, new[] { 11, 1 }, new[] { 30, 1 }, new[] { 31, 2 }, new[] { 50, 2 }, new[] { 51, 3 }, new[] { 100, 3 }, new[] { 101, 4 } };
        foreach (int[] Case in BestAndReached)
        {
            PlayGamesPlatform.Instance.Reported.Clear();
            Managers.googlePlayManager.UnlockAchievementBasedOnBestScore(Case[0]);
            Assert.Equal(Milestones.Take(Case[1]), PlayGamesPlatform.Instance.Reported.Keys.OrderBy(k => System.Array.IndexOf(Milestones, k)));
        }
    }

    [Fact]
    public void Sound_UnknownOrMutedEffectsPlayNothing()
    {
        Start();
        Engine.Log.Clear();
        // An unknown name plays nothing, and neither does a known one while effects are off;
        // turning them on again plays it.
        Managers.soundManager.PlaySoundSimple("Nothing");
        Do("sfx off");
        Managers.soundManager.PlaySoundSimple("Crystal");
        Assert.False(Logged("AudioSource plays"));
        Do("sfx on");
        Managers.soundManager.PlaySoundSimple("Crystal");
        Assert.True(Logged("AudioSource plays Crystal"));
    }
}
