/*
 * Scenario checks that drive the real scenes frame by frame, from the splash to a replay. Each
 * check feeds input through Program's Touch, Move and Click helpers or CrossPlatformInputManager,
 * advances with Engine.Frame, and then reads the results. Those results come from the active build
 * index, the static fields of GlobalSceneSettings and PlatformerCharacter2D, PlayerPrefs, and the
 * lines collected in Debug.printed. Because every class derives from FreshRun, each check starts
 * with an empty store and reset statics, so frame counts here are counted from that clean start.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySampleAssets._2D;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of shared/JOBS.md, through the start's own scenes.</summary>
public class JobTests : FreshRun
{
    [Fact]
    public void SplashStartsTheAdNetworkAndLoadsTheMenuAfterItsFrames()
    {
        // Load already runs one frame, so after these 101 more the splash has run 102 frames and
        // is still active; the menu is expected on frame 103.
        Load(0);
        Frames(101);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Skip(1) passes over the first printed line, and the next three must match in this order.
        Assert.Equal(new[] { "Appodeal.disableLocationPermissionCheck", "Appodeal.confirm 2", "Appodeal.initialize YOUR_APPODEAL_APP_KEY 134" }, Debug.printed.Skip(1).Take(3));
        // isLoaded asks that both bits are set, so this checks that the splash initialised both ad
        // types.
        Assert.True(Appodeal.isLoaded(Appodeal.BANNER_TOP | Appodeal.VIDEO));
        Assert.NotNull(Object.FindObjectOfType<GlobalGameSettings>());
    }

    [Theory]
    [InlineData("Player", 4)]
    [InlineData("", 4)]
    [InlineData("Ann", 1)]
    public void MenuSlidesInThePageForTheSavedName(string name, int page)
    {
        // The name is set before the menu scene is built; the theory expects both the default
        // "Player" and the empty name to lead to page 4, and any other name to page 1.
        GlobalGameSettings.MainState.msUserName = name;
        Load(1);
        var manager = Object.FindObjectOfType<PageManager>();
        var incoming = GameObject.Find("Page" + page).transform;
        // After Load's single frame, the incoming page is expected at 850 and page 0 already
        // pushed to -50.
        Assert.Equal((850f, -50f), (incoming.localPosition.x, GameObject.Find("Page0").transform.localPosition.x));
        // Twenty more frames are expected to bring the incoming page to x 0 and to make it the
        // current page.
        Frames(20);
        Assert.Equal((0f, page), (incoming.localPosition.x, manager.curentPageNum));
        manager.ShowAnimPage();
        Assert.True(manager.animPage.GetBool("showPage"));
    }

    [Fact]
    public void PlayLoadsTheGameScene()
    {
        Load(1);
        Program.Click("play")();
        Engine.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Until the help image is tapped, time is frozen (timeScale 0) and no score accrues; two
    /// frames after the tap, time runs and the score is 1.
    /// </summary>
    [Fact]
    public void HelpImageFreezesTimeUntilItIsTapped()
    {
        Load(2);
        Frames(5);
        var help = Settings.objHelpImage;
        Assert.Equal((0f, true, 0f), (Time.timeScale, help.activeSelf, GlobalSceneSettings.Score));
        Program.Click("help")();
        Frames(2);
        Assert.Equal((1f, 1f, 1f), (Time.timeScale, help.transform.position.x, GlobalSceneSettings.Score));
    }

    /// <summary>
    /// Play has already run the tap frame plus two, so 49 more give a score of 50. The speed is
    /// then 0.7 + 50 × 0.0008 = 0.74, and the expected run velocity is ten times that, 7.4.
    /// </summary>
    [Fact]
    public void PlayerRunsWhileScoreAndSpeedGrowEachStep()
    {
        var player = Play();
        Frames(49);
        Assert.Equal(50, GlobalSceneSettings.Score);
        Assert.Equal(0.7f + 50 * 0.0008f, GlobalSceneSettings.gameSpeed, 4);
        Assert.Equal(GlobalSceneSettings.gameSpeed * 10, player.GetComponent<Rigidbody2D>().velocity.x, 4);
        Assert.True(player.transform.position.x > 5);
    }

    /// <summary>
    /// The touch at x 100 is on the left half. The second press comes while the player is still in
    /// the air, so it must not set _Jump, and the jump sound is counted only once.
    /// </summary>
    [Fact]
    public void LeftTouchJumpsOnlyOnTheGround()
    {
        var player = Play();
        Program.Touch(100, true);
        Frames(5);
        Assert.True(player.transform.position.y > 1.5f);
        Program.Touch(100, false);
        Engine.Frame();
        Program.Touch(100, true);
        Engine.Frame();
        Assert.False(PlatformerCharacter2D._Jump);
        Assert.Equal(1, Printed("AudioSource.Play Jump"));
    }

    /// <summary>
    /// The touch at x 700 is on the right half. Fuel reads 11 right after the boost, then 10.1 two
    /// frames after release, then 9.15 after one axis frame. The last step slides the boosting
    /// touch onto the left half before it ends; Touch then finds it by its new x of 100, and the
    /// boost must stop.
    /// </summary>
    [Fact]
    public void RightTouchAndHorizontalAxisBoostOnFuel()
    {
        var player = Play();
        var body = player.GetComponent<Rigidbody2D>();
        Program.Touch(700, true);
        Frames(2);
        Assert.Equal(1, Printed("AudioSource.Play boost"));
        Assert.Equal((11f, GlobalSceneSettings.gameSpeed * 10 + 20), (PlatformerCharacter2D.CurrentRushTime, body.velocity.x));
        Program.Touch(700, false);
        Frames(2);
        Assert.Equal(10.1f, PlatformerCharacter2D.CurrentRushTime, 4);
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Engine.Frame();
        Assert.Equal(9.15f, PlatformerCharacter2D.CurrentRushTime, 4);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Program.Touch(700, true);
        Engine.Frame();
        Program.Move(700, 100);
        Program.Touch(100, false);
        Engine.Frame();
        Assert.False(PlatformerCharacter2D._Rush);
    }

    /// <summary>
    /// The first coin copy is expected after 72 frames and the second within 10 more, each between
    /// y 1 and 4. Gravity is then turned off so the player keeps running without falling off.
    /// </summary>
    [Fact]
    public void LevelSpawnsRowsByDistanceAndCoinsByTime()
    {
        var player = Play();
        Frames(72);
        Assert.Equal(1, Debug.printed.Count(l => l.StartsWith("Instantiate CoinPrefab")));
        Frames(10);
        Assert.Equal(2, Debug.printed.Count(l => l.StartsWith("Instantiate CoinPrefab")));
        foreach (var coin in Object.FindObjectsOfType<Coin>().Where(c => c.name == "CoinPrefab(Clone)"))
            Assert.InRange(coin.transform.position.y, 1f, 4f);

        player.GetComponent<Rigidbody2D>().gravityScale = 0;
        Frames(1000);
        var platforms = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Platform")).ToList();
        Assert.True(platforms.Count > 8);
        // lastX starts at 20, the spawn point's offset from the player, and lastLength at 0. Each
        // platform must then begin 2 to 8.5 past the end of the one listed before it.
        float lastX = 20, lastLength = 0;
        foreach (var platform in platforms)
        {
            // "Platform" has eight letters, so name[8] is the row digit, for example
            // "Platform3(Clone)" gives row 3; this only works while the rows number ten or fewer.
            float length = Scenes.PlatformLengths[platform.name[8] - '0'];
            Assert.InRange(platform.position.x - lastX - lastLength, 2f, 8.5f);
            Assert.Equal(length, platform.Find("Ground").GetComponent<Collider2D>().size.x);
            Assert.InRange(platform.position.y, -1.1f, 1.1f);
            (lastX, lastLength) = (platform.position.x, length);
        }
    }

    [Theory]
    [InlineData(GlobalGameSettings.GameLevel.white, "League1")]
    [InlineData(GlobalGameSettings.GameLevel.blue, "League2")]
    [InlineData(GlobalGameSettings.GameLevel.purple, "League3")]
    public void OnlyTheCurrentLeaguesObjectStays(GlobalGameSettings.GameLevel league, string kept)
    {
        // The league is set before the scene is built, and of the three league objects only the
        // matching one may remain.
        GlobalGameSettings.CurentGameLevel = league;
        Load(2);
        Assert.Equal(new[] { kept }, Object.FindObjectsOfType<SetActiveByLeage>().Select(o => o.name));
    }

    [Fact]
    public void TouchedCoinAddsItsValueAndDisappears()
    {
        var player = Play();
        var coin = Object.FindObjectOfType<Coin>();
        // The value is raised to 2 so that the count proves the coin's own value was added, not a
        // fixed 1.
        coin.value = 2;
        coin.transform.position = player.transform.position;
        Engine.Frame();
        Assert.Equal(2, GlobalSceneSettings.Coins);
        // Assert.False(coin) relies on the engine object's bool conversion, which is false once
        // the object is destroyed.
        Assert.False(coin);
    }

    [Fact]
    public void FallIntoTheDeathZoneLeavesTheEffectAndRemovesThePlayer()
    {
        var player = Play();
        Fall(player);
        var effect = GameObject.Find("DeathEffect(Clone)");
        var at = player.transform.position;
        // The effect is expected at the player's last x and y but at z -9, moving at half the
        // player's velocity.
        Assert.Equal((at.x, at.y, -9f), (effect.transform.position.x, effect.transform.position.y, effect.transform.position.z));
        var velocity = player.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal((velocity.x / 2, velocity.y / 2), (effect.GetComponent<Rigidbody2D>().velocity.x, effect.GetComponent<Rigidbody2D>().velocity.y));
        Assert.False(player);
        Assert.True(GlobalSceneSettings.isGameOver);
    }

    /// <summary>From the splash through the menu into a game with 2 coins, to the game over.</summary>
    static void PlayToGameOver()
    {
        // 1 + 102 frames pass the frame on which the menu loads. The help tap comes one frame
        // after play, once the game scene exists.
        Load(0);
        Frames(102);
        Program.Click("play")();
        Engine.Frame();
        Program.Click("help")();
        Frames(20);
        GlobalSceneSettings.AddCoins(2);
        Fall(Object.FindObjectOfType<PlatformerCharacter2D>());
        // Game over must not show within 45 frames of the fall, but must show within 55.
        Frames(45);
        Assert.False(Settings.GameOverCanvas.activeSelf);
        Frames(10);
    }

    [Fact]
    public void GameOverSavesTheResultsShowsTheAdsAndStopsTime()
    {
        PlayToGameOver();
        // A new UserGameState reads what was saved to PlayerPrefs, so these are the persisted
        // results; the coins go to the white league, the default one.
        var saved = new GameState.UserGameState();
        Assert.True(GlobalSceneSettings.Score > 0);
        Assert.Equal((GlobalSceneSettings.Score, 2f, 1), (saved.mEasy_Game_Score, saved.mCoins_white, saved.mTotalGamesDone));
        Assert.Equal("Player|" + GlobalSceneSettings.Score, PlayerPrefs.GetString("Highscores"));
        // One Appodeal banner and no AdMob banner means the banner type counted as loaded here,
        // and no video is due on the first game over.
        Assert.Equal((1, 0, 0), (Printed("Appodeal.show BANNER_TOP"), Printed("AdMob banner Show"), Printed("Appodeal.show VIDEO")));
        Assert.Equal((false, true, 0f), (Settings.GamePlayCanvas.activeSelf, Settings.GameOverCanvas.activeSelf, Time.timeScale));
        Assert.False(Settings.IsInvoking("GameOver"));
    }

    [Fact]
    public void ReplayBringsBackAPlayerAndNoGameOverIsLeftPending()
    {
        PlayToGameOver();
        // _Rush is set beforehand so that the replay is shown to clear it.
        PlatformerCharacter2D._Rush = true;
        Program.Click("replay")();
        Engine.Frame();
        Assert.NotNull(Object.FindObjectOfType<PlatformerCharacter2D>());
        Assert.Equal((0f, 0f, 0.7f, false, false), (GlobalSceneSettings.Score, GlobalSceneSettings.Coins, GlobalSceneSettings.gameSpeed, GlobalSceneSettings.isGameOver, PlatformerCharacter2D._Rush));
        Assert.Equal((1, 1), (Printed("Appodeal.hide BANNER_TOP"), Printed("AdMob banner Destroy")));
        Program.Click("help")();
        // A hundred frames after the new tap, the games count must still be 1, so no game over
        // scheduled before the replay fires late.
        Frames(100);
        Assert.Equal((1, 1f, false), (GlobalGameSettings.MainState.mTotalGamesDone, Time.timeScale, Settings.GameOverCanvas.activeSelf));
    }

    [Fact]
    public void DeathEffectTakesItsSortingLayerAndOrderOnAwake()
    {
        Load(2);
        // The prefab is instantiated directly, so the sorting values are set on creation of the
        // copy, from the order component that Scenes configures.
        var effect = (GameObject)Object.Instantiate(Settings.DeathPrefab, new Vector3(), new Quaternion());
        var renderer = effect.GetComponent<ParticleSystemRenderer>();
        Assert.Equal(("Effects", 5), (renderer.sortingLayerName, renderer.sortingOrder));
    }

    [Fact]
    public void NoSoundPlaysWhileTheSoundIsOff()
    {
        // With the sound off the jump itself must still happen; only the sound line is missing.
        GlobalGameSettings.MainState.mSoundOn = false;
        Play();
        Program.Touch(100, true);
        Engine.Frame();
        Assert.True(PlatformerCharacter2D._Jump);
        Assert.Equal(0, Printed("AudioSource.Play Jump"));
    }
}
