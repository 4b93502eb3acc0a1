/*
 * Plays the game end to end, one job per test. Each test builds a fresh Game, or through After one
 * started over saved data, and sends it text commands: click a panel's handler, touch a named
 * object, wait some seconds, tap, toggle or press a key. Assertions then read scene objects by
 * path, counts of named objects, values stored through DataStorage and the tagged lines the game
 * printed. Helpers return the same Game, so chained commands run in the order written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test a job of the game, played through the example's scene and commands.</summary>
public class JobTests
{
    /// <summary>
    /// Starts a run from the main menu; a click names a panel object and the handler to call on it.
    /// </summary>
    const string Play = "click MainMenuPanel OnPlayButtonClick";

    /// <summary>
    /// The craft's children that carry PlayerRotation, taken as its halves; tests read their
    /// sprite, their enabled flag and their world rotation.
    /// </summary>
    static SpriteRenderer[] Halves { get { return Player.gameObject.GetComponentsInChildren<PlayerRotation>().Select(h => h.GetComponent<SpriteRenderer>()).ToArray(); } }

    [Fact]
    public void Job01_LaunchShowsTheStoredStateAndStartsTheServices()
    {
        // Stores best 7, craft 2 and sound on in the first scene; the second scene must show all
        // of them at launch.
        var g = After(() => { DataStorage.StoreBestScore(7); DataStorage.StoreSelectedPlayerIndex(2); DataStorage.StoreSoundStatus(1); });
        Assert.Equal("Best Score: 7", Text("MainMenuPanel/BestScore"));
        Assert.Equal("Craft 2", Get<Image>("MainMenuPanel/PlayerLeft").sprite.name);
        Assert.True(Get<Toggle>("MainMenuPanel/SoundToggle").isOn);
        Assert.Contains("[sound] Music plays Game Music", g.Output);
        // The first craft counts as purchased even though only index 2 was stored.
        Assert.Equal(1, DataStorage.RetrievePlayerPurchasedSymbol(0));
        Assert.Contains("[ads] banner shown at the bottom", g.Output);
        Assert.Contains("[play games] signed in", g.Output);
        Assert.Contains("YOUR_LEADERBOARD_ID: 7 posted", g.Output);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void Job02_PlayLaysOutTheLevelAndTheHud()
    {
        After(() => { DataStorage.StoreDiamonds(12); DataStorage.StoreShieldsPurchased(2); DataStorage.StoreSelectedPlayerIndex(1); }).Do(Play);
        Assert.Equal(new[] { "0", "12", "2" }, new[] { "Score", "Diamonds", "Shields" }.Select(t => Text("GameHUDPanel/" + t)));
        Assert.Equal(0, ThemeManager.Instance.selectedTheme);
        // Five obstacles lie 13 units apart, from -5 down to -57, and the spawner stands at -44,
        // level with the second-lowest.
        Assert.Equal(new[] { -57f, -44f, -31f, -18f, -5f }, UnityEngine.Object.FindObjectsOfType<Obstacle>().Select(o => o.transform.position.y).OrderBy(y => y));
        Assert.Equal(-44f, Assert.Single(UnityEngine.Object.FindObjectsOfType<SpawnerObject>()).transform.position.y);
        Assert.All(Halves, r => Assert.Equal("Craft 1", r.sprite.name));
        Assert.Same(Player.transform, Camera.main.GetComponent<CameraFollow>().player);
    }

    [Fact]
    public void Job03_TapsLiftTheSpinningCraftAndTheCameraFollowsDownOnly()
    {
        var g = new Game().Do(Play, "wait 1", "tap");
        float cameraY = CameraAt.y;
        // One second in and right after a tap, the camera sits 2 units below the craft, to two
        // decimals, and the craft rises at 4 units a second.
        Assert.Equal(Player.transform.position.y - 2f, cameraY, 2);
        Assert.Equal(4f, Player.GetComponent<Rigidbody2D>().velocity.y);
        float turn = Player.transform.rotation.eulerAngles.z;
        g.Do("wait 0.3");
        // After 0.3 s the craft is over 2.5 above the old camera y, so over 0.5 above its height
        // at the tap, yet the camera stays put: it follows only downward.
        Assert.True(Player.transform.position.y > cameraY + 2.5f);
        Assert.Equal(cameraY, CameraAt.y);
        // The body turned 15 degrees in that time while each half kept a world rotation of 0, so
        // the halves stay upright.
        Assert.Equal(15f, Player.transform.rotation.eulerAngles.z - turn, 2);
        Assert.All(Halves, h => Assert.Equal(0f, h.transform.rotation.eulerAngles.z, 3));
    }

    [Fact]
    public void Job04_AScoreGateScoresAndDisappears()
    {
        var g = new Game().Do(Play);
        int gates = Named("ScoreGate").Length;
        g.Do("touch ScoreGate");
        Assert.Equal("1", Text("GameHUDPanel/Score"));
        Assert.Equal(gates - 1, Named("ScoreGate").Length);
    }

    [Fact]
    public void Job05_ADiamondCountsOnceAndGoesWhenItsAnimationEnds()
    {
        var g = new Game().Do(Play);
        int diamonds = Named("Diamond").Length;
        Assert.Contains("[sound] Sound 2 plays Diamond Collect", g.Did("touch Diamond"));
        // The second touch adds nothing. The diamond stays until its animation ends and is gone
        // within 0.5 s.
        g.Do("touch Diamond");
        Assert.Equal("1", Text("GameHUDPanel/Diamonds"));
        Assert.Equal(diamonds, Named("Diamond").Length);
        g.Do("wait 0.5");
        Assert.Equal(diamonds - 1, Named("Diamond").Length);
    }

    [Fact]
    public void Job06_TheSpawnerAddsObstaclesAndTheDestroyerRemovesWhatTouchesIt()
    {
        new Game().Do(Play, "touch Spawner");
        var obstacles = UnityEngine.Object.FindObjectsOfType<Obstacle>().Select(o => o.transform.position.y).ToArray();
        Assert.Equal(10, obstacles.Length);
        // Touching the spawner adds five obstacles at the same spacing below -57: -70, -83, -96,
        // -109 and -122.
        Assert.Equal(-122f, obstacles.Min());
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<SpawnerObject>().Length);
        var piece = Named("Obstacle")[0].GetComponent<Collider2D>();
        Host.Contact(Get<Collider2D>("Main Camera/Destroyer"), piece);
        // One frame lets the destroyer's contact take effect; a destroyed Unity object then tests
        // false.
        Host.Frame();
        Assert.False(piece);
    }

    [Fact]
    public void Job07_ACrashHidesTheCraftSavesTheBestAndOffersAContinue()
    {
        var g = new Game().Do(Play, "touch ScoreGate", "touch Obstacle");
        // After one gate and a crash, the halves are hidden, two Blast 0 objects appear, and the
        // best of 1 is saved and posted.
        Assert.All(Halves, r => Assert.False(r.enabled));
        Assert.Equal(2, Named("Blast 0").Length);
        Assert.Equal(1, DataStorage.RetrieveBestScore());
        Assert.Contains("YOUR_LEADERBOARD_ID: 1 posted", g.Output);
        g.Do("wait 0.6");
        Assert.Empty(Named("Blast 0"));
        // The blasts are gone by 0.6 s with the continue panel not yet up; the panel is up by 1.3
        // s, the wait Crash uses.
        Assert.False(Shown("ContinueGamePanel"));
        g.Do("wait 0.7");
        Assert.True(Shown("ContinueGamePanel"));
        Assert.False(Shown("GameOverPanel"));
    }

    [Theory]
    [InlineData(0, 0, false)]
    [InlineData(4, 2, false)]
    [InlineData(4, 3, true)]
    public void Job07_AContinueIsOfferedOnlyAboveNoughtAndHalfTheBest(int best, int score, bool offered)
    {
        // The cases fix the rule: 0 with best 0 gets no offer, 2 with best 4 (exactly half) gets
        // none, and 3 with best 4 gets one.
        After(() => DataStorage.StoreBestScore(best)).Do(Play).Repeat(score, "touch ScoreGate").Crash();
        Assert.Equal(offered, Shown("ContinueGamePanel"));
        Assert.Equal(!offered, Shown("GameOverPanel"));
        // The craft outlives the crash only where a continue is offered; otherwise it tests false.
        Assert.Equal(offered, (bool)Player);
    }

    [Fact]
    public void Job08_AShieldIsSpentForFourSecondsAndBreaksObstacles()
    {
        var g = After(() => DataStorage.StoreShieldsPurchased(1)).Do(Play);
        Assert.Contains("Shield Up", g.Did("click GameHUDPanel OnUseShieldButtonClick"));
        Assert.True(Player.ActiveShield);
        // Using the one stored shield turns it on and drops both the HUD count and the stored
        // count to 0.
        Assert.Equal("0", Text("GameHUDPanel/Shields"));
        Assert.Contains("Shield Power-Up Already Active!", g.Did("click GameHUDPanel OnUseShieldButtonClick"));
        // A second use while the shield is active is refused and spends nothing, so storage does
        // not go below 0.
        Assert.Equal(0, DataStorage.RetrieveShieldsPurchased());
        int pieces = Named("Obstacle").Length;
        Assert.Contains("Obstacle Explosion", g.Did("touch Obstacle"));
        Assert.False(GameController.isGameOver);
        // A shielded hit blows up that obstacle without ending the game.
        Assert.Equal(pieces - 1, Named("Obstacle").Length);
        g.Do("wait 3.9");
        Assert.True(Player.ActiveShield);
        g.Do("wait 0.2");
        // The shield is up at 3.9 s and down by 4.1 s, so it lasts about four seconds.
        Assert.False(Player.ActiveShield);
        // With no shields left, the click prints the refusal, still plays the button sound and
        // turns nothing on.
        string none = g.Did("click GameHUDPanel OnUseShieldButtonClick");
        Assert.Contains("No shield power-up purchased!", none);
        Assert.Contains("Button Click", none);
        Assert.False(Player.ActiveShield);
    }

    /// <summary>
    /// One gate makes the score 1, so the crash ends on the continue panel; a score of 0 would go
    /// straight to game over.
    /// </summary>
    static Game AtContinuePanel() { return new Game().Do(Play, "touch ScoreGate").Crash(); }

    [Fact]
    public void Job09_TheCountdownEndsInGameOver()
    {
        AtContinuePanel().Do("wait 3.1");
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("ContinueGamePanel"));
        Assert.False(Player);
    }

    [Fact]
    public void Job09_NoThanksEndsInGameOver()
    {
        AtContinuePanel().Do("click ContinueGamePanel OnNoThanksButtonClick");
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("GameHUDPanel"));
    }

    [Fact]
    public void Job09_ARewardedVideoRevivesOncePerRun()
    {
        var g = AtContinuePanel();
        float y = Player.transform.position.y;
        g.Do("click ContinueGamePanel OnContinueGameButtonClick");
        Assert.False(Shown("ContinueGamePanel"));
        Assert.False(GameController.isGameOver);
        Assert.True(Player.ActiveShield);
        // The revived craft is moved more than 5.9 units above its crash height, shielded and
        // visible again.
        Assert.True(Player.transform.position.y > y + 5.9f);
        Assert.All(Halves, r => Assert.True(r.enabled));
        // This shield lasts about three seconds, between 2.9 and 3.1.
        g.Do("wait 2.9");
        Assert.True(Player.ActiveShield);
        g.Do("wait 0.2");
        Assert.False(Player.ActiveShield);
        // A second crash in the same run goes straight to game over.
        g.Crash();
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("ContinueGamePanel"));
    }

    [Fact]
    public void Job09_AVideoClosedWithoutRewardResumesTheCountdown()
    {
        var g = AtContinuePanel();
        var fill = Get<Image>("ContinueGamePanel/ContinueFill");
        float stood = fill.fillAmount;
        // The next video ends unrewarded, so the game stays over.
        RewardBasedVideoAd.Instance.SkipNextVideo();
        g.Do("click ContinueGamePanel OnContinueGameButtonClick", "wait 1");
        Assert.True(GameController.isGameOver);
        // The fill rose about 0.33 in that second, a third per second, so it fills in about three
        // seconds; 2.5 s more ends the countdown.
        Assert.Equal(stood + 0.33f, fill.fillAmount, 1);
        g.Do("wait 2.5");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void Job10_TheGameOverPanelShowsTheRunAndCountsTowardAnInterstitial()
    {
        var g = After(() => DataStorage.StoreBestScore(3)).Do(Play, "touch Diamond").Crash();
        Assert.Equal("0", Text("GameOverPanel/Score"));
        Assert.Equal("Best Score: 3", Text("GameOverPanel/BestScore"));
        Assert.Equal(1, DataStorage.RetrieveDiamonds());
        Assert.True(Shown("GameOverPanel/EarnDiamondsButton"));
        // Two more retries and crashes follow, each retry given 0.3 s to start a run. The third
        // game over panel is still pending, so no interstitial has shown yet.
        string three = g.Did("click GameOverPanel OnRetryButtonClick", "wait 0.3", "touch Obstacle", "wait 1.3", "click GameOverPanel OnRetryButtonClick", "wait 0.3", "touch Obstacle");
        Assert.DoesNotContain("interstitial shown", three);
        // The third game over brings the interstitial, which is destroyed after it shows.
        string shown = g.Did("wait 1.3");
        Assert.Contains("[ads] interstitial shown", shown);
        Assert.Contains("[ads] interstitial destroyed", shown);
    }

    [Fact]
    public void Job11_ARewardedVideoEarnsTenDiamonds()
    {
        new Game().Do(Play).Crash().Do("click GameOverPanel OnEardDiamondsButtonClick");
        Assert.Equal(10, DataStorage.RetrieveDiamonds());
        Assert.True(Shown("DiamondsRewardDialog"));
    }

    [Fact]
    public void Job12_RetryStartsANewGameFromTheTop()
    {
        var g = new Game().Do(Play, "wait 1", "touch ScoreGate").Crash().Do("click ContinueGamePanel OnNoThanksButtonClick");
        var old = GameController.Instance;
        g.Do("click GameOverPanel OnRetryButtonClick", "wait 0.2");
        // Within 0.2 s of a retry, the old controller is gone and a new one runs a fresh HUD at
        // score 0, with the camera back between -0.1 and 0.
        Assert.False(old);
        Assert.True(GameController.Instance);
        Assert.True(Shown("GameHUDPanel"));
        Assert.False(Shown("GameOverPanel"));
        Assert.Equal("0", Text("GameHUDPanel/Score"));
        Assert.InRange(CameraAt.y, -0.1f, 0f);
    }

    [Fact]
    public void Job13_TheShopSellsCraftAndShieldsForDiamonds()
    {
        var g = After(() => DataStorage.StoreDiamonds(90)).Do("click MainMenuPanel OnAlienShopButtonClick", "toggle ShopPanel 1");
        // Toggle 1 in the shop buys and selects craft 1: 90 diamonds become 40, so it costs 50,
        // and its lock hides.
        Assert.Equal(1, DataStorage.RetrieveSelectedPlayerIndex());
        Assert.Equal("40", Text("ShopPanel/Diamonds"));
        Assert.False(Shown("ShopPanel/Craft 1/Lock"));
        g.Do("click ShopPanel OnPurchaseShieldButtonClick");
        // A shield costs 30: 40 drops to 10 and one shield is stored.
        Assert.Equal(1, DataStorage.RetrieveShieldsPurchased());
        Assert.Equal(new[] { "10", "1" }, new[] { Text("ShopPanel/Diamonds"), Text("ShopPanel/Shields") });
        g.Do("toggle ShopPanel 2", "click ShopPanel OnPurchaseShieldButtonClick");
        // With 10 diamonds, craft 2 is refused: the selection, the craft 1 toggle and the craft 2
        // lock stay as they were, and the shield purchase spends nothing.
        Assert.Equal(1, DataStorage.RetrieveSelectedPlayerIndex());
        Assert.True(Get<Toggle>("ShopPanel/Craft 1").isOn);
        Assert.True(Shown("ShopPanel/Craft 2/Lock"));
        Assert.Equal(10, DataStorage.RetrieveDiamonds());
        Assert.Equal(1, DataStorage.RetrieveShieldsPurchased());
        g.Do("toggle ShopPanel 0");
        Assert.Equal(0, DataStorage.RetrieveSelectedPlayerIndex());
        g.Do("click ShopPanel OnBackButtonClick");
        Assert.True(Shown("MainMenuPanel"));
        g.Do(Play).Crash().Do("click GameOverPanel OnAlienShopButtonClick", "click ShopPanel OnBackButtonClick");
        // Opened from game over, the shop's back button returns there, not to the menu.
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("ShopPanel"));
    }

    [Theory]
    [InlineData("MainMenuPanel")]
    [InlineData("GameOverPanel")]
    public void Job14_TheSoundTogglesTurnSoundAndMusicOffAndOn(string panel)
    {
        var g = new Game();
        if (panel == "GameOverPanel")
            g.Do(Play).Crash();
        // A toggle with no index works the panel's sound toggle: off pauses music, stores 0 and
        // silences the button click.
        Assert.Contains("[sound] Music paused", g.Did("toggle " + panel));
        Assert.Equal(0, DataStorage.RetrieveSoundStatus());
        Assert.DoesNotContain("Button Click", g.Did("click " + panel + " OnRateGameButtonClick"));
        Assert.Contains("[sound] Music plays", g.Did("toggle " + panel));
        Assert.Equal(1, DataStorage.RetrieveSoundStatus());
        Assert.Contains("Button Click", g.Did("click " + panel + " OnRateGameButtonClick"));
    }

    [Fact]
    public void Job15_TheLeaderboardSignsInWhenNeededAndShowsTheBoard()
    {
        // The refusal flag is static and outlives this Game, so the finally block clears it even
        // if an assertion fails.
        PlayGamesPlatform.RefuseSignIn = true;
        try
        {
            var g = After(() => DataStorage.StoreBestScore(5));
            Assert.DoesNotContain("posted", g.Output);
            string refused = g.Did("click MainMenuPanel OnLeaderBoardButtonClick");
            Assert.Contains("sign-in refused", refused);
            Assert.DoesNotContain("shown", refused);
            PlayGamesPlatform.RefuseSignIn = false;
            // Once sign-in is allowed, a click signs in, posts the stored best and opens the
            // board; a third click only opens it.
            string signedIn = g.Did("click MainMenuPanel OnLeaderBoardButtonClick");
            Assert.Contains("[play games] signed in", signedIn);
            Assert.Contains("YOUR_LEADERBOARD_ID: 5 posted", signedIn);
            Assert.Contains("[play games] leaderboard YOUR_LEADERBOARD_ID shown, best 5", signedIn);
            string again = g.Did("click MainMenuPanel OnLeaderBoardButtonClick");
            Assert.DoesNotContain("signed in", again);
            Assert.Contains("leaderboard YOUR_LEADERBOARD_ID shown", again);
        }
        finally
        {
            PlayGamesPlatform.RefuseSignIn = false;
        }
    }

    [Fact]
    public void Job16_ShareHandsAPngOfTheScreenToTheShareSheet()
    {
        var g = new Game().Do(Play).Crash();
        string shared = g.Did("click GameOverPanel OnShareButtonClick");
        // The screenshot lands in a cache folder under the game's data folder. Only its first
        // eight bytes are compared, and the share line names that path.
        string file = Path.Combine(g.Data, "cache", "shared img.png");
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(file).Take(8));
        Assert.Contains("[share] file " + file + " | subject ", shared);
    }

    [Fact]
    public void Job17_RateOpensTheStorePage()
    {
        var g = new Game();
        const string store = "[app] open market://details?id=com.arcade.twincraft";
        Assert.Contains(store, g.Did("click MainMenuPanel OnRateGameButtonClick"));
        Assert.Contains(store, g.Do(Play).Crash().Did("click GameOverPanel OnRateGameButtonClick"));
    }

    [Fact]
    public void Job18_ThemesGoRoundFromGameToGame()
    {
        var g = new Game();
        var seen = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            // The first game starts from the menu and later ones by retry after a crash; 0.3 s
            // lets the new scene start before its sprites are read.
            g.Do(i == 0 ? Play : "click GameOverPanel OnRetryButtonClick", "wait 0.3");
            seen.Add(string.Join(", ", Get<SpriteRenderer>("Background").sprite.name, Get<SpriteRenderer>("Background/Asteroid 6").sprite.name,
                Get<SpriteRenderer>("Background/Start-up Asteroid 3").sprite.name, Named("Obstacle")[0].GetComponent<SpriteRenderer>().sprite.name));
            g.Crash();
        }
        // Themes go 0, 1, 2, 0. Backgrounds number from 0 while asteroid and obstacle sprites
        // number from 1, so theme 1 gives Background 1 with Asteroid theme 2.
        Assert.Equal(new[] { 0, 1, 2, 0 }.Select(t => "Background " + t + ", Asteroid theme " + (t + 1) + " 6, Asteroid theme " + (t + 1) + " 3, Obstacle theme " + (t + 1) + " 0"), seen);
    }

    [Fact]
    public void Job19_BackgroundAsteroidsMoveAndTurn()
    {
        var g = new Game();
        var moving = new[] { Get<Transform>("Background/Asteroid 0"), Get<Transform>("Background/Start-up Asteroid 0") };
        var before = moving.Select(t => (t.localPosition.y, t.rotation.eulerAngles.z)).ToArray();
        g.Do("wait 5");
        for (int i = 0; i < 2; i++)
        {
            Assert.True(moving[i].localPosition.y > before[i].y);
            Assert.NotEqual(before[i].z, moving[i].rotation.eulerAngles.z);
        }
    }

    [Fact]
    public void Job20_TheBackKeyQuits()
    {
        var g = new Game();
        Assert.Contains("[app] quit", g.Did("key escape"));
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void Job21_ARewardedVideoHoldsTimeAndMusicAndAnInterstitialIsLoadedAgain()
    {
        var g = new Game().Do(Play).Crash();
        float heldAt = -1f;
        // Records the time scale as the video starts: it is held at 0 during the ad and is back to
        // 1 afterwards.
        RewardBasedVideoAd.Instance.OnAdStarted += (sender, args) => heldAt = Time.timeScale;
        string video = g.Did("click GameOverPanel OnEardDiamondsButtonClick");
        Assert.Equal(0f, heldAt);
        Assert.Equal(1f, Time.timeScale);
        // Both lines must appear, pause first: a missing play line makes IndexOf return -1, and a
        // range of 0 to -1 fails.
        Assert.InRange(video.IndexOf("[sound] Music paused"), 0, video.IndexOf("[sound] Music plays"));
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        AdMobAdsController.Instance.ShowAdMobInterstitials();
        AdMobAdsController.Instance.ShowAdMobInterstitials();
        // Two direct calls show two interstitials, so one is loaded again after each.
        Assert.Equal(2, Count(g.Output, "[ads] interstitial shown"));
    }

    [Fact]
    public void Job22_SavesSurviveARestart()
    {
        // Scores 1, declines the continue and earns 90 diamonds from nine videos. It then buys
        // craft 1 for 50 and a shield for 30, leaving 10 diamonds and 1 shield, and turns sound
        // off.
        var first = new Game().Do(Play, "touch ScoreGate").Crash().Do("click ContinueGamePanel OnNoThanksButtonClick")
            .Repeat(9, "click GameOverPanel OnEardDiamondsButtonClick")
            .Do("click GameOverPanel OnAlienShopButtonClick", "toggle ShopPanel 1", "click ShopPanel OnPurchaseShieldButtonClick", "click ShopPanel OnBackButtonClick", "toggle GameOverPanel");
        var second = new Game(first.Data);
        Assert.Equal("Best Score: 1", Text("MainMenuPanel/BestScore"));
        Assert.Equal("Craft 1", Get<Image>("MainMenuPanel/PlayerLeft").sprite.name);
        Assert.False(Get<Toggle>("MainMenuPanel/SoundToggle").isOn);
        Assert.DoesNotContain("Music plays", second.Output);
        second.Do(Play);
        Assert.Equal(new[] { "10", "1" }, new[] { Text("GameHUDPanel/Diamonds"), Text("GameHUDPanel/Shields") });
    }

    [Fact]
    public void Job23_TheAchievementsUiOpens()
    {
        var g = new Game();
        GPGController.Instance.ShowGameAchievements();
        Assert.Contains("[play games] achievements shown", g.Output);
    }

    sealed class AnyResult : Result { }

    [Fact]
    public void Job24_ThePlayGamesWrapperCreatesOrWrapsItsJavaObject()
    {
        var client = new GoogleApiClient();
        var created = new Games_BaseGamesApiMethodImpl<AnyResult>(client);
        // Created from a client, the wrapper holds its Java class name, the client as its only
        // argument and a non-zero pointer; built from a pointer, it keeps that pointer as given.
        Assert.Equal("com/google/android/gms/games/Games$BaseGamesApiMethodImpl", created.ClassName);
        Assert.Same(client, Assert.Single(created.Arguments));
        Assert.NotEqual(IntPtr.Zero, created.RawObject);
        Assert.Equal(new IntPtr(42), new Games_BaseGamesApiMethodImpl<AnyResult>(new IntPtr(42)).RawObject);
    }

    [Fact]
    public void Job25_TheFlashPanelHidesWhenItsAnimationEnds()
    {
        var g = new Game();
        // Started by a message to the camera, with no error if nothing receives it; the panel is
        // up at once and hidden within 0.4 s.
        Camera.main.SendMessage("ActivateBlackFlashPanel", true, SendMessageOptions.DontRequireReceiver);
        Assert.True(Shown("BlackFlashPanel"));
        g.Do("wait 0.4");
        Assert.False(Shown("BlackFlashPanel"));
    }
}
