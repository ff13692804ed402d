/*
 * Plays each of the game's jobs end to end through the base class. Every test calls Start for a
 * fresh scene with its own save folder, then drives it with host commands such as play, tap, shop
 * or video. It runs frames with Until, Deliver or Lose, and checks screens, texts, manager fields,
 * the engine log and reported Play Games values. Tests that call Start twice keep the same save
 * folder, so the second start loads what the first one saved. Counts of game overs matter: Lose
 * returns to the menu each time, and the video and interstitial tests rely on how many runs came
 * before.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job in the list of what the game does, in its order.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_ShowsLogoThenMenuWithMusicAndQuitsOnBack()
    {
        // Skips the base class's four-second wait so the logo's timing can be measured from the
        // first frame.
        Start(waitForMenu: false);
        // Every manager reachable through Managers must be wired up after a single frame; a null
        // entry means the scene was built incomplete.
        Assert.DoesNotContain(null, new Component[] { Managers.gameManager, Managers.shipManager, Managers.googlePlayManager, Managers.IAPManager,
            Managers.unityAdManager, Managers.adMobManager, Managers.planetManager, Managers.observer, Managers.starsManager,
            Managers.shopManager, Managers.soundManager, Managers.uiManager, Managers.shareManager, Managers.localizationManager });
        Assert.Equal("SpaceCraft", Managers.soundManager.GetComponent<AudioSource>().clip.name);
        Assert.True(Managers.soundManager.GetComponent<AudioSource>().isPlaying);
        Assert.True(Up("GameLogoScreen") && Up("LockControlsScreen") && Up("MainGameScreen"));
        // The logo stays past 2.9 s and is gone by 3.1 s; the lock screen outlasts it and is gone
        // by 3.6 s, which is why Start's default wait of 4 s reaches a usable menu.
        Do("wait 2.9");
        Assert.True(Up("GameLogoScreen"));
        Do("wait 0.2");
        Assert.False(Up("GameLogoScreen"));
        Assert.True(Up("LockControlsScreen"));
        Do("wait 0.5");
        Assert.False(Up("LockControlsScreen"));
        // At the menu the planet rests just left of x = 0; the menu test expects the same range
        // again after a lost run.
        Assert.InRange(Planet.position.x, -0.3f, 0f);
        // Back on the menu requests quit rather than changing screen.
        Do("back");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SinglePlayerRun_ScoresADeliveryAndEndsOnAMiss()
    {
        Start();
        // The tutorial command closes the tutorial screen that play opens; without it the planet
        // never launches, as the tutorial test shows.
        Do("play", "wait 1", "tutorial");
        // Deliver waits for the planet to enter from the right and taps once; that single delivery
        // must raise the score to exactly 1 and set the planet's Done animator flag.
        Deliver();
        Assert.Equal(1, Game.Score);
        Assert.True(Planet.Find("Done").GetComponent<Animator>().GetBool(Animator.StringToHash("Done")));
        Assert.True(Logged("AudioSource plays PlanetPop"));
        // No further taps are sent, so the next planet passes and the run ends; score 1 becomes
        // the best score, is saved to GameData.dat in the test's folder and is reported to the
        // leaderboard and the sniper achievement.
        Until(() => Up("GameOverScreen"));
        Assert.Equal("1", TextOf("GameOverScreen", "GameOverScoreText"));
        Assert.Equal("1", TextOf("GameOverScreen", "GameOverBestScoreText"));
        Assert.Equal(1, Game.BestScore);
        Assert.True(File.Exists(Path.Combine(SaveFolder, "GameData.dat")));
        Assert.True(Up("ShareButton") && Up("RemoveAdsButton"));
        Assert.Equal(1, Reported("LEADERBOARD_ID_OF_AWESOMENESS"));
        Assert.Equal(1, Reported("ACHIEVEMENT_ID_SNIPER"));
    }

    [Fact]
    public void Tutorial_LocksTapsForASecondAndHoldsTheLaunchUntilClosed()
    {
        Start();
        // With no wait after play and tutorial, the tutorial is up and taps are locked at once.
        Do("play", "tutorial");
        Assert.True(Up("TutorialScreen") && Up("LockControlsScreen"));
        // Even after 5 s the planet stays inactive, so the launch waits for the tutorial to close,
        // not for a timer.
        Do("wait 5");
        Assert.True(Up("TutorialScreen"));
        Assert.False(Planet.gameObject.activeInHierarchy);
        // Closing the tutorial and waiting 1.1 s brings the planet in at x between 12 and 13, the
        // entry point that the miss rule test also waits for.
        Do("tutorial", "wait 1.1");
        Assert.False(Up("TutorialScreen"));
        Assert.InRange(Planet.position.x, 12f, 13f);
    }

    [Fact]
    public void TwoPlayerRun_NamesPlayerOneWhenPlayerTwoMisses()
    {
        Start();
        // play2 starts a two-player run.
        Do("play2", "wait 1", "tutorial");
        Assert.True(Up("TwoPlayersInGameScreen"));
        // Only player one's tap is sent; the planet must stay at y = 0, and player two's missing
        // package ends the run with player one named winner and a score of 1.
        Deliver("tap");
        Assert.Equal(0f, Planet.position.y);
        Until(() => Up("TwoPlayersGameOverScreen"));
        Assert.Equal("1", TextOf("TwoPlayersGameOverScreen", "WinnerText"));
        Assert.Equal("1", TextOf("TwoPlayersGameOverScreen", "TwoPlayerGameOverScoreText"));
    }

    [Fact]
    public void Crystal_ReachingTheShipGivesTenCrystals()
    {
        // Seed 2 fixes the random run; with it a crystal is expected to reach the ship before the
        // run ends, otherwise Until stops on the game over screen and the count stays 0.
        Start(seed: 2);
        Game.SetBestScore(3);
        Do("play");
        Until(() => Game.Crystalls > 0 || Up("GameOverScreen"));
        Assert.Equal(10, Game.Crystalls);
        Assert.True(Logged("AudioSource plays Crystal"));
        Assert.Equal(10, Reported("ACHIEVEMENT_ID_CRYSTALL_BOSS"));
    }

    [Fact]
    public void Hyperjump_SpendsCrystalsForPointsUntilNoBoostIsLeft()
    {
        // With best score 30 and 25 crystals the run grants 2 boosts, shown on the button's count
        // text.
        Start();
        Game.SetBestScore(30);
        Game.Crystalls = 25;
        Do("play");
        Assert.Equal(2, Game.BoostCount);
        Assert.True(Up("BoostButton"));
        Assert.Equal("2", TextOf("BoostButton", "BoostCountText"));
        // One boost spends 10 crystals, 25 down to 15, and adds 10 points, logging the hyperjump
        // sound and reporting its achievement.
        Do("boost");
        Assert.Equal(15, Game.Crystalls);
        Assert.Equal(10, Game.Score);
        Assert.True(Logged("AudioSource plays SpaceShipHyperJump"));
        Assert.Equal(1, Reported("ACHIEVEMENT_ID_HYPERJUMPED"));
        // The second boost uses up the count, which hides the button.
        Do("boost");
        Assert.Equal(0, Game.BoostCount);
        Assert.False(Up("BoostButton"));
        // After the last boost the next planet is held back: still inactive after 2.8 s and active
        // by 3.1 s.
        Do("wait 2.8");
        Assert.False(Planet.gameObject.activeInHierarchy);
        Do("wait 0.3");
        Assert.True(Planet.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Shop_ShowsShipsAndBuysOrPicksThem()
    {
        Start();
        // 150 crystals cover Zipper's cost of 100 and leave 50, after which the Nova attempt
        // leaves the 50 untouched.
        Game.Crystalls = 150;
        Do("shop");
        Assert.True(Up("ShopScreen"));
        // Items follow the shop list order: Stariee owned and current, Zipper priced at 100, Nova
        // marked new.
        Transform[] Items = Scene.ShopContents.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "Stariee", "Zipper", "Nova" }, Items.Select(i => i.Find("SpaceShip Name").GetComponent<Text>().text));
        Assert.True(Items[0].Find("OWNED").gameObject.activeSelf && Items[0].Find("Current").gameObject.activeSelf);
        Assert.Equal("100", Items[1].Find("Unlock").Find("Cost").GetComponent<Text>().text);
        Assert.True(Items[2].Find("Unlock").Find("New Item").gameObject.activeSelf);
        // ship Zipper buys and selects it; the current marker and the highlighted background, red
        // 233/255, move to its item.
        Do("ship Zipper");
        Assert.Equal(50, Game.Crystalls);
        Assert.Equal("Zipper", Managers.shopManager.CurrentShipName);
        Assert.True(Items[1].Find("Current").gameObject.activeSelf && !Items[0].Find("Current").gameObject.activeSelf);
        Assert.Equal(233f / 255f, Items[1].Find("Background").GetComponent<Image>().color.r);
        Do("ship Nova");
        Assert.Equal(50, Game.Crystalls);
        // Stariee is already owned, so selecting it costs nothing and the marker returns to it.
        Do("ship Stariee");
        Assert.Equal("Stariee", Managers.shopManager.CurrentShipName);
        Assert.True(Items[0].Find("Current").gameObject.activeSelf);
    }

    [Fact]
    public void SaveAndLoad_BringsBackCrystalsBestScoreShipsAndAds()
    {
        Start();
        // 120 crystals less Zipper's 100 leaves 20; the second Start rebuilds the scene over the
        // same save folder, so these values must come back from the save file.
        Game.Crystalls = 120;
        Game.SetBestScore(7);
        Do("shop", "ship Zipper");
        Start();
        Assert.Equal(20, Game.Crystalls);
        Assert.Equal(7, Game.BestScore);
        Assert.Equal("Zipper", Managers.shopManager.CurrentShipName);
        Assert.True(Managers.shopManager.AllShips[1].Owned);
        // Ads stay on because nothing was bought.
        Assert.False(Managers.adMobManager.AdsRemoved);
    }

    [Fact]
    public void LocalisedTexts_ComeFromTheStringsResource()
    {
        Start();
        // Both texts come from the strings resource: one set on a menu label, one looked up by
        // key.
        Assert.Equal("Tap to play", TextOf("MainGameScreen", "PlayText"));
        Assert.Equal("Share via", Managers.localizationManager.GetLocalizatedString("share"));
    }

    [Fact]
    public void ShownValue_FillsItsTextWhenEnabled()
    {
        Start();
        // Best score 30 with only 10 crystals gives 1 boost; the two-player boost text, whose
        // button is not used in a one-player run, keeps its empty text.
        Game.SetBestScore(30);
        Game.Crystalls = 10;
        Do("play");
        Assert.Equal("1", TextOf("BoostButton", "BoostCountText"));
        Assert.Equal("", TextOf("TwoPlayersBoostButton", "TwoPlayerBoostCountText"));
    }

    [Fact]
    public void Sound_EffectsAndMusicFollowTheirSettings()
    {
        Start();
        AudioSource Music = Managers.soundManager.GetComponent<AudioSource>();
        // Effect volume 0.3 applies to the next effect played; music volume 0.5 goes to the music
        // source.
        Do("sfxvolume 0.3", "musicvolume 0.5");
        // The effect plays on its own object named Crystal, which is removed within 0.6 s.
        Managers.soundManager.PlaySoundSimple("Crystal");
        Assert.True(Logged("AudioSource plays Crystal at volume 0.3"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Crystal");
        Do("wait 0.6");
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Crystal");
        Assert.Equal(0.5f, Music.volume);
        // Turning music off stops the source and turning it on restarts it.
        Do("music off");
        Assert.False(Music.isPlaying);
        Do("music on");
        Assert.True(Music.isPlaying);
        // After 20 s the starting track has given way to DeepSpace.
        Do("wait 20");
        Assert.Equal("DeepSpace", Music.clip.name);
        // Restarting SpaceCraft and clearing the log right after means only later plays are
        // logged: within 25 s exactly one, DeepSpace at the saved volume 0.5.
        Managers.soundManager.SimplePlayMusicWithReplay("SpaceCraft");
        Engine.Log.Clear();
        Do("wait 25");
        Assert.Equal(new[] { "AudioSource plays DeepSpace at volume 0.5" }, Engine.Log.Where(l => l.StartsWith("AudioSource")));
    }

    [Fact]
    public void Share_WritesThePictureAndSendsTheIntent()
    {
        Start();
        Do("play", "wait 1", "tutorial");
        Deliver();
        // The delivery captures a screen photo 256 pixels wide.
        Assert.Equal(256, Managers.shareManager.ScreenPhoto.texture.width);
        Until(() => Up("GameOverScreen"));
        Engine.Log.Clear();
        // share writes one PNG into the save folder, whose first four bytes are the PNG signature,
        // puts the score into an Android intent's text and starts the activity.
        Do("share", "wait 0.2");
        byte[] Png = File.ReadAllBytes(Directory.GetFiles(SaveFolder, "*.png").Single());
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, Png.Take(4));
        Assert.True(Logged("android.content.Intent.putExtra(EXTRA_TEXT, I just delivered 1 packages between the planets! https://"));
        Assert.True(Logged("com.unity3d.player.UnityPlayer.currentActivity.startActivity("));
        Animator Photo = Screen("ShareButton").GetComponent<Animator>();
        // photo toggles the share button's Show flag on and then off.
        Do("photo");
        Assert.True(Photo.GetBool(Animator.StringToHash("Show")));
        Do("photo");
        Assert.False(Photo.GetBool(Animator.StringToHash("Show")));
    }

    [Fact]
    public void RewardedVideo_OfferedOnTheFifthGameOverAndPaidOnlyWhenFinished()
    {
        Start();
        // Four lost runs first, so the next game over is the fifth.
        for (int Run = 0; Run < 4; Run++)
        {
            Lose();
        }
        Do("play", "wait 1", "tutorial");
        Until(() => Up("GameOverScreen"));
        Assert.True(Up("VideoButton"));
        int Crystalls = Game.Crystalls;
        // A skipped ad pays nothing and keeps the button; a finished one pays 30 crystals, reports
        // the achievement and hides the button.
        Advertisement.NextResult = ShowResult.Skipped;
        Do("video");
        Assert.Equal(Crystalls, Game.Crystalls);
        Assert.True(Up("VideoButton"));
        Advertisement.NextResult = ShowResult.Finished;
        Do("video");
        Assert.Equal(Crystalls + 30, Game.Crystalls);
        Assert.Equal(1, Reported("ACHIEVEMENT_ID_FILM_FAN"));
        Assert.False(Up("VideoButton"));
    }

    [Fact]
    public void Interstitial_ShownOnTheEighthGameOverAndRequestedAgain()
    {
        Start();
        // Seven game overs show no interstitial; the eighth shows it and the log then has the next
        // one loaded.
        for (int Run = 0; Run < 7; Run++)
        {
            Lose();
        }
        Assert.False(Logged("InterstitialAd: shown"));
        Engine.Log.Clear();
        Lose();
        Assert.True(Logged("InterstitialAd: shown"));
        Assert.True(Logged("HandleInterstitialLoaded"));
    }

    [Fact]
    public void RemoveAds_UnpaidAttemptChangesNothingAndACompletedPurchaseLasts()
    {
        Start();
        // The remove-ads button is up on the second game over.
        Lose();
        Do("play", "wait 1", "tutorial");
        Until(() => Up("GameOverScreen"));
        // noads without payment only logs and leaves the button.
        Do("noads");
        Assert.True(Logged("Store: RemoveAds not paid"));
        Assert.True(Up("RemoveAdsButton"));
        // Calling ProcessPurchase directly acts as a completed store purchase and hides the button
        // at once.
        Managers.IAPManager.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("RemoveAds"))));
        Assert.False(Up("RemoveAdsButton"));
        // After a restart the removal is loaded from the save, and a lost run no longer loads an
        // interstitial.
        Start();
        Assert.True(Managers.adMobManager.AdsRemoved);
        Engine.Log.Clear();
        Lose();
        Assert.False(Logged("HandleInterstitialLoaded"));
    }

    [Fact]
    public void PlayGames_SignsInReportsAndOpensItsScreens()
    {
        Start();
        // The local user is signed in by Start itself, with no command needed.
        Assert.True(Social.localUser.authenticated);
        Do("leaderboard", "achievements");
        Assert.True(Logged("Play Games: leaderboard LEADERBOARD_ID_OF_AWESOMENESS shown"));
        Assert.True(Logged("Play Games: achievements shown"));
    }

    [Fact]
    public void Rate_OpensTheStorePage()
    {
        Start();
        Do("rate");
        // rate opens the store page through a market URL.
        Assert.True(Logged("Application.OpenURL market://details?id="));
    }

    [Fact]
    public void Menu_ReturnsFromGameOverAndShopToTheStartScene()
    {
        Start();
        // Lose ends with menu, which hides game over and remove-ads and, after a second, puts the
        // planet back in its menu range.
        Lose();
        Assert.True(Up("MainGameScreen") && !Up("GameOverScreen") && !Up("RemoveAdsButton"));
        Do("wait 1");
        Assert.InRange(Planet.position.x, -0.3f, 0f);
        // menu from the shop also returns to the start scene.
        Do("shop", "menu");
        Assert.True(Up("MainGameScreen") && !Up("ShopScreen"));
    }
}
