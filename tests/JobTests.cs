/*
 * The tests drive a GameRun through scripted steps: waits, taps on a Type.Method, axis input, and
 * touch, drag and release. They then check scene objects, the text of the run's prefs file and the
 * run's output log. Each test owns one GameRun in a using block. Some tests call Start on the same
 * run to check what a restart keeps. Saved seeds the prefs file before the first scene loads, and
 * Among matches titles that can vary from call to call.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job of shared/jobs.md, played through the scenes as the start program builds them.</summary>
public class JobTests
{
    /// <summary>
    /// The tap step that starts a round; tests first wait about a second so the Game scene is
    /// loaded before it.
    /// </summary>
    const string Play = "tap TouchPlayStart.loadPlayGame";

    /// <summary>
    /// The before-hook writes the given text into the run's prefs file, one key=value pair per
    /// line, e.g. "GameLevel=15\n", so the game starts from that saved progress.
    /// </summary>
    static GameRun Saved(string prefs) => new GameRun(before: r => File.WriteAllText(r.prefs, prefs));

    /// <summary>
    /// GetUiText may return a different text each call for one state, so it is sampled up to 200
    /// times and passes if any draw equals the shown title; a title from another state's set fails.
    /// </summary>
    static bool Among(string title, int state) => Enumerable.Range(0, 200).Any(_ => GameRun.Find<Gui>().GetUiText(state) == title);

    [Fact]
    public void StartUp_OutsideAConsentRegion_ReachesGameWithANewRoad()
    {
        // With the en-US locale no consent panel is shown, yet after one second consent is set and
        // the Game scene is running.
        using var g = new GameRun("en-US");
        g.Do("wait 1");
        Assert.Contains("Signed in to game services", g.Output);
        Assert.Equal("Game", SceneManager.current);
        Assert.True(Advertisements.Instance.UserConsentWasSet());
        // The road is a row of tile clones: a start tile first, an end tile last and plain road
        // tiles between them.
        string[] names = GameRun.Tiles.Select(t => t.name).ToArray();
        Assert.Equal("StartRoad(Clone)", names[0]);
        Assert.Equal("EndRoad(Clone)", names[^1]);
        Assert.All(names[1..^1], n => Assert.Equal("Road(Clone)", n));
        // TileOf gives a tile index, and the range 1 to Length-2 puts every crystal on a middle
        // tile, never on the start or end tile.
        Assert.All(GameObject.FindGameObjectsWithTag("Collect"), c => Assert.InRange(GameRun.TileOf(c), 1, names.Length - 2));
        // Vector3.ToString rounds to two decimals, so this compares the start height of 0.66 while
        // tolerating tiny drift.
        Assert.Equal("(0.00, 0.66, 0.00)", GameRun.Ball.position.ToString());
        Vector3 shadow = GameObject.FindGameObjectWithTag("Shadow").transform.position;
        Assert.Equal((0f, 0f), (shadow.x, shadow.z));
        // The consent button stays hidden outside a consent region.
        Assert.False(GameRun.Find<Gui>().gdprButton.activeSelf);
    }

    [Fact]
    public void StartUp_InAConsentRegion_AsksOnceAndLoadsGame()
    {
        // The de-DE locale keeps the Init scene open with the consent panel up.
        using var g = new GameRun("de-DE");
        g.Do("wait 1");
        var gdpr = GameRun.Find<GdprManager>();
        Assert.Equal("Init", SceneManager.current);
        Assert.True(gdpr.gdprConsent.activeSelf);
        // The panel is checked only after 1.1 seconds, so closing it may take that long.
        g.Do("tap GdprManager.GdprConsentFalse", "tap GdprManager.CallCloseGdprPanel", "wait 1.1");
        Assert.False(gdpr.gdprConsent.activeSelf);
        g.Do("tap Init.InitLoadGame", "wait 0.1");
        Assert.Equal("Game", SceneManager.current);
        Assert.True(GameRun.Find<Gui>().gdprButton.activeSelf);

        // After a restart with the same locale the Game scene is reached within 0.1 second, so the
        // earlier answer is kept and not asked again.
        g.Start("de-DE");
        g.Do("wait 0.1");
        Assert.Equal("Game", SceneManager.current);
    }

    [Fact]
    public void GameStart_ShowsTheThemeSavedCameraAndSkin()
    {
        // The save gives level 25, score 20, camera 1 and ball 1.
        using var g = Saved("GameLevel=25\nGameScore=20\nGameCamera=1\nGameSelectedBall=1\n");
        g.Do("wait 1");
        var color = GameRun.Find<Color>();
        var gui = GameRun.Find<Gui>();
        // activeColor indexes every per-theme colour array read below.
        int i = color.activeColor;
        string show = g.Show();
        Assert.Contains($"LevelText \"25\" {color.headerTextColors[i]}", show);
        int tiles = GameRun.Tiles.Length;
        // At level 25 the road has 13 to 15 tiles, and maxTime comes to 1.2 to 1.5 seconds per
        // tile; e.g. 14 tiles allow 16.8 to 21 seconds.
        Assert.InRange(tiles, 13, 15);
        Assert.InRange(gui.maxTime / tiles, 1.2f, 1.5f);
        Assert.Contains($"Tile: StartRoad(Clone) (0.00, 0.00, 0.00) {color.startColors1[i]}", show);
        Assert.Contains("Ball: (0.00, 0.66, 0.00) BallRed", show);
        Assert.Equal(color.headerImageColors[i], GameRun.Find<GameHome>().logoImage.color.ToString());
        Assert.Equal("20 SCORE", gui.textTotalScore.text);
        var cameras = GameRun.Find<CameraManager>();
        // Only camera 1 is active, and the button names it.
        Assert.Equal(new[] { false, true, false }, cameras.GameCamerasObj.Select(c => c.activeSelf));
        Assert.Equal("TOP CAM", cameras.cameraButtonText.text);
        var skin = GameRun.Find<Skin>();
        // Assert.Same requires the renderer to use the very material object held at index 1.
        Assert.Same(skin.BallMaterials[1], skin.BallSelect.GetComponent<Renderer>().material);
    }

    [Fact]
    public void TouchToPlay_ShowsTheCrystalsAndStartsTheTimerASecondLater()
    {
        using var g = new GameRun();
        // Half a second after play the title shows the crystal count and the timer is still full.
        g.Do("wait 1", Play, "wait 0.5");
        var gui = GameRun.Find<Gui>();
        Assert.Equal($"Collect {GameRun.Find<Map>().collectCount} Crystals", gui.gameTitleText.text);
        Assert.True(GameRun.Find<GameManager>().playGame);
        Assert.Equal(gui.maxTime, gui.timeLeft);
        g.Do("wait 1");
        // After 1.5 seconds in total the timer has run about 0.5 second, so it started about one
        // second after the tap; the window is ±0.1.
        Assert.InRange(gui.timeLeft, gui.maxTime - 0.6f, gui.maxTime - 0.4f);
        // The label uses the "0.##" format, e.g. 17.5 shows as "17.5", and the bar fill is the
        // remaining fraction to three decimals.
        Assert.Equal(gui.timeLeft.ToString("0.##"), gui.leftTimeText.text);
        Assert.Equal(gui.timeLeft / gui.maxTime, gui.timeBarLeft.fillAmount, 3);
    }

    [Fact]
    public void Roll_AxesAndDragPushTheBall_CameraAndShadowFollow()
    {
        using var g = new GameRun();
        // The axis pushes right for 0.1 second and is then released, so the velocity left
        // afterwards comes from that push.
        g.Do("wait 1", Play, "axis 1 0", "wait 0.1", "axis 0 0");
        Rigidbody body = GameRun.Ball.GetComponent<Rigidbody>();
        Assert.True(body.velocity.x > 0.5f);
        // A touch dragged 540 pixels to the left must reverse the ball to a leftward speed.
        g.Do("touch 540 960", "drag 0 960", "wait 0.2");
        Assert.True(body.velocity.x < -0.5f);
        g.Do("release");
        Vector3 ball = GameRun.Ball.position;
        Vector3 cam = GameRun.Find<CameraManager>().GameCameras[0].transform.position;
        Vector3 shadow = GameObject.FindGameObjectWithTag("Shadow").transform.position;
        // Camera 0 keeps its own height and sits 4 units behind the ball on z, and the shadow
        // stays under the ball; each is allowed 0.05 of drift.
        Assert.InRange(Vector3.Distance(cam, new Vector3(ball.x, cam.y, ball.z - 4f)), 0f, 0.05f);
        Assert.InRange(Vector3.Distance(shadow, new Vector3(ball.x, shadow.y, ball.z)), 0f, 0.05f);
    }

    [Fact]
    public void Crystal_IsPickedUpScoredAndSaved()
    {
        using var g = new GameRun();
        g.Do("wait 1", Play, "wait 1");
        GameObject crystal = GameObject.FindGameObjectWithTag("Collect");
        // The ball is rolled down the road to the tile that holds this crystal.
        g.RollAlongRoad(GameRun.TileOf(crystal));
        g.Do("wait 0.1");
        var gui = GameRun.Find<Gui>();
        Assert.DoesNotContain(crystal, GameObject.FindGameObjectsWithTag("Collect"));
        // The pickup writes the score to the prefs file at once, not only at the level's end.
        Assert.Contains("GameScore=1", File.ReadAllText(g.prefs));
        Assert.Equal("1 SCORE", gui.textTotalScore.text);
        Assert.Equal("1", gui.textAddScore.text);
        Assert.Contains("Sound: Coin", g.Output);
        // The pickup leaves both a tagged effect object and a CollectEffect component in the
        // scene.
        Assert.NotNull(GameObject.FindGameObjectWithTag("CollectEffect"));
        Assert.NotNull(GameRun.Find<CollectEffect>());
    }

    [Fact]
    public void Finish_WithEveryCrystal_UnlocksTheNextLevel()
    {
        using var g = new GameRun();
        g.FinishLevel();
        var gui = GameRun.Find<Gui>();
        Vector3 end = GameRun.Tiles[^1].transform.position;
        // The finish leaves the ball within 0.1 of the end tile's centre on x and z.
        Assert.InRange(Vector3.Distance(GameRun.Ball.position, new Vector3(end.x, GameRun.Ball.position.y, end.z)), 0f, 0.1f);
        Assert.Contains("GameLevel=2", File.ReadAllText(g.prefs));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Confetti"));
        Assert.Equal("Level 2 Unlocked!", gui.newLevelUnlockedText.text);
        Assert.True(gui.newLevelUnlocked.activeSelf && gui.gameNextAreaObj.activeSelf);
        // The title state depends on time left: above half of maxTime gives 2, below 3 seconds
        // gives 1, otherwise 3. With a maxTime of 20, 12 seconds gives 2, 2.5 gives 1 and 6 gives
        // 3.
        Assert.True(Among(gui.gameTitleText.text, gui.timeLeft > gui.maxTime / 2 ? 2 : gui.timeLeft < 3 ? 1 : 3));
        Assert.Contains("Sound: Finish", g.Output);
        // Reaching level 2 does not open the rate panel.
        Assert.False(gui.RatePanel.activeSelf);
    }

    [Fact]
    public void NextRetryAndNewRoad_ResetTheRunAndRestartTheTimer()
    {
        using var g = new GameRun();
        g.FinishLevel();
        // The timer has not started 0.5 second after NextMap but has by 1.1 seconds, and the
        // next-level area is hidden by then.
        g.Do("tap Map.NextMap", "wait 0.5");
        var gui = GameRun.Find<Gui>();
        Assert.Equal("0", gui.textAddScore.text);
        Assert.Equal("2", gui.levelText.text);
        Assert.False(gui.timeStart);
        g.Do("wait 0.6");
        Assert.True(gui.timeStart && !gui.gameNextAreaObj.activeSelf);
        float time = gui.maxTime;
        // The tile positions are joined into one string, so two layouts compare as text.
        static string Road() => string.Join(" ", GameRun.Tiles.Select(t => t.transform.position));
        string road = Road();
        g.RollAlongRoad(1);
        // RetryMap keeps the same layout but puts the ball back at the origin, clears passCount
        // and refills the timer to the same maxTime.
        g.Do("tap Map.RetryMap");
        Assert.Equal((0f, 0f), (GameRun.Ball.position.x, GameRun.Ball.position.z));
        Assert.Equal(road, Road());
        Assert.Equal(0, gui.passCount);
        Assert.Equal((time, time), (gui.maxTime, gui.timeLeft));
        // TryNewMap must change the tile positions and start the timer again within 1.1 seconds.
        g.Do("wait 1.1", "tap Map.TryNewMap", "wait 1.1");
        Assert.NotEqual(road, Road());
        Assert.True(gui.timeStart);
    }

    [Fact]
    public void Fall_ShowsRetry_AndARewardedVideoContinuesWithFiveSeconds()
    {
        using var g = Saved("GameLevel=15\n");
        g.Do("wait 1", Play, "wait 1");
        var gui = GameRun.Find<Gui>();
        Vector3 t1 = GameRun.Tiles[1].transform.position, t2 = GameRun.Tiles[2].transform.position;
        // The ball rolls between the first two road tiles six times, then goes back to the start
        // tile and off its far edge.
        for (int i = 0; i < 6; i++) { g.RollTo(t1.x, t1.z); g.RollTo(t2.x, t2.z); }
        g.Do("wait 1");
        g.RollTo(t1.x, t1.z);
        g.RollTo(0, 0);
        g.Do("axis 0 -1", "wait 1", "axis 0 0");
        // State 5 is the fall title.
        Assert.True(Among(gui.gameTitleText.text, 5));
        Assert.True(gui.gameRetryAreaObj.activeSelf);
        // After the fall the ball is placed on tile 1, the last road tile it reached, not back at
        // the start.
        Assert.Equal(new Vector3(t1.x, 0.66f, t1.z).ToString(), GameRun.Ball.position.ToString());
        g.Do("wait 1");
        // The continue button appears a second after the fall.
        Assert.True(gui.continueActiveButton.activeSelf);
        float left = gui.timeLeft;
        g.Do("tap Gui.ShowRewardedAd", "wait 1.1");
        // The rewarded video adds exactly 5 seconds, checked to three decimals.
        Assert.Equal(left + 5f, gui.timeLeft, 3);
        g.Do("wait 1");
        // A second later play and the timer are running again.
        Assert.True(GameRun.Find<GameManager>().playGame && gui.timeStart);
    }

    [Fact]
    public void TimeOut_StopsPlayAfterTheTimerWarning()
    {
        using var g = new GameRun();
        g.Do("wait 1", Play, "wait 1");
        var gui = GameRun.Find<Gui>();
        // This waits 0.1 second past the full time after the timer has started.
        g.Do("wait " + (gui.maxTime + 0.1f));
        // State 4 is the time-out title, and the label is clamped to "0".
        Assert.True(Among(gui.gameTitleText.text, 4));
        Assert.True(gui.gameRetryAreaObj.activeSelf);
        Assert.False(GameRun.Find<GameManager>().playGame);
        Assert.Equal("0", gui.leftTimeText.text);
        string sounds = g.Output;
        // The Timer warning sound must start before it is stopped, and the death sound must
        // follow.
        Assert.True(sounds.IndexOf("Sound: Timer") < sounds.IndexOf("Sound stopped: Timer"));
        Assert.Contains("Sound: Death", sounds);
    }

    [Fact]
    public void Interstitial_ShowsAtTheFirstDeathAfterThirtySecondsOfPlay()
    {
        using var g = new GameRun();
        // The first retry comes after 16 seconds of play and shows no interstitial; the second
        // comes after 32, past the 30-second mark, and shows one.
        g.Do("wait 1", Play, "wait 16", "tap Map.RetryMap", "wait 16");
        Assert.DoesNotContain("Interstitial shown", g.Output);
        g.Do("tap Map.RetryMap", "wait 16");
        Assert.Contains("Interstitial shown", g.Output);
    }

    [Fact]
    public void BallSkins_SwipeShowsTheNeeds_AndSelectReskinsTheBall()
    {
        // Level 3 and score 10 meet the needs of ball 1 but not of the ball after it.
        using var g = Saved("GameLevel=3\nGameScore=10\n");
        g.Do("wait 1", "tap Gui.OpenBallScreen");
        var skin = GameRun.Find<Skin>();
        Assert.True(GameRun.Find<Gui>().ballScreen.activeSelf);
        // Swiping 200 pixels to the left shows the next ball with its needs, one per line, and
        // SELECT because the save meets them.
        g.Do("touch 800 900", "drag 600 900", "release");
        Assert.Equal("SELECT", skin.BallSelectButtonText.text);
        Assert.Equal("3 Level\n10 Score\n", skin.BallLockedReqTText.text);
        g.Do("tap Skin.SelectThisBall");
        // The choice is saved and the game ball is reskinned with the same material object.
        Assert.Contains("GameSelectedBall=1", File.ReadAllText(g.prefs));
        Assert.Same(skin.BallMaterials[1], GameRun.Ball.GetComponent<Renderer>().material);
        // The ball after it stays locked at this save.
        g.Do("touch 800 900", "drag 600 900", "release");
        Assert.Equal("LOCKED", skin.BallSelectButtonText.text);
        Assert.True(skin.LockedBall.activeSelf);
        // Swiping back to the right shows the chosen ball as SELECTED.
        g.Do("touch 600 900", "drag 800 900", "release");
        Assert.Equal("SELECTED", skin.BallSelectButtonText.text);
        g.Do("tap Gui.CloseBallScreen");
        Assert.False(GameRun.Find<Gui>().ballScreen.activeSelf);
    }

    [Fact]
    public void Camera_CyclesTheGameCamerasAndTheBallFollows()
    {
        using var g = new GameRun();
        // One ChangeCamera tap switches camera 0 to camera 1 and saves it.
        g.Do("wait 1", "tap CameraManager.ChangeCamera", "wait 0.1");
        var cameras = GameRun.Find<CameraManager>();
        Assert.Equal(new[] { false, true, false }, cameras.GameCamerasObj.Select(c => c.activeSelf));
        Assert.Equal("TOP CAM", cameras.cameraButtonText.text);
        Assert.Contains("GameCamera=1", File.ReadAllText(g.prefs));
        // Camera 1 follows 1.5 units behind the ball on z.
        Assert.Equal(GameRun.Ball.position.z - 1.5f, cameras.GameCameras[1].transform.position.z, 3);
        // A second tap makes camera 0 the only active one again.
        g.Do("tap CameraManager.ChangeCamera");
        Assert.Equal(new[] { true, false, false }, cameras.GameCamerasObj.Select(c => c.activeSelf));
    }

    [Fact]
    public void Settings_OpensAndClosesOnlyOutsidePlay()
    {
        using var g = new GameRun();
        // Outside play the settings button toggles the panel open and shut.
        g.Do("wait 1", "tap Gui.SettingsButton");
        var gui = GameRun.Find<Gui>();
        Assert.True(gui.settingsPanel.activeSelf);
        g.Do("tap Gui.SettingsButton");
        Assert.False(gui.settingsPanel.activeSelf);
        // Once play starts, the same tap leaves the panel closed.
        g.Do(Play, "tap Gui.SettingsButton");
        Assert.False(gui.settingsPanel.activeSelf);
    }

    [Fact]
    public void Sound_OffIsSavedAndSilencesTheGame()
    {
        using var g = new GameRun();
        // Turning sound off swaps the sprite and saves GameSound=1; GameSound=0 means on.
        g.Do("wait 1", "tap Gui.SoundButton");
        var gui = GameRun.Find<Gui>();
        Assert.Equal("SoundOff", gui.SoundButtonImage.sprite.name);
        Assert.Contains("GameSound=1", File.ReadAllText(g.prefs));
        // Only output written after this point is checked.
        int from = g.Output.Length;
        g.Do(Play, "wait 1");
        g.RollAlongRoad(GameRun.TileOf(GameObject.FindGameObjectWithTag("Collect")));
        g.Do("wait 0.1");
        Assert.Equal("1", gui.textAddScore.text);
        // A crystal pickup still scores but writes no sound line.
        Assert.DoesNotContain("Sound:", g.Output.Substring(from));
        g.Do("tap Gui.SoundButton");
        Assert.Equal("SoundOn", gui.SoundButtonImage.sprite.name);
        Assert.Contains("GameSound=0", File.ReadAllText(g.prefs));
    }

    [Fact]
    public void Share_WritesAScreenshotAndSharesTheLevel()
    {
        using var g = Saved("GameLevel=4\n");
        // Old PNG files are removed so the file found later is the new screenshot.
        foreach (string file in Directory.GetFiles(Application.temporaryCachePath, "*.png")) File.Delete(file);
        g.Do("wait 1", "tap Share.ShareButton", "wait 0.02");
        // Single requires exactly one output line starting with "Shared".
        string shared = g.Output.Split('\n').Single(l => l.StartsWith("Shared"));
        Assert.Contains("I'm at level 4 ", shared);
        // The file path sits between the last '[' and the line's final character.
        string png = shared[(shared.LastIndexOf('[') + 1)..^1];
        Assert.Equal(Application.temporaryCachePath, Path.GetDirectoryName(png));
        byte[] bytes = File.ReadAllBytes(png);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, bytes[..4]);
        Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, bytes[16..24]);
    }

    [Fact]
    public void Leaderboard_ShowsTheNewLevelAfterAFinish()
    {
        using var g = new GameRun();
        g.FinishLevel();
        // After one finish the leaderboard call reports level 2.
        g.Do("tap GameManager.ShowLeaderboads");
        Assert.Contains("HighLevels: 2", g.Output);
    }

    [Fact]
    public void Rate_PanelOpensAtLevelSixteen_HidesAndOpensTheStore()
    {
        // From level 15 the finish unlocks level 16, which opens the rate panel over a dark
        // background.
        using var g = Saved("GameLevel=15\n");
        g.FinishLevel();
        var gui = GameRun.Find<Gui>();
        Assert.True(gui.RatePanel.activeSelf && gui.blackTranBg.activeSelf);
        // Hiding is delayed: the panel is still open at 0.3 seconds and closed, with its
        // background, by 0.6.
        g.Do("tap Gui.CallHideRatePanel", "wait 0.3");
        Assert.True(gui.RatePanel.activeSelf);
        g.Do("wait 0.3");
        Assert.False(gui.RatePanel.activeSelf || gui.blackTranBg.activeSelf);
        // HideRatePanel closes the panel at once, and OpenAppStorePage logs the store page it
        // opens.
        g.Do("tap Gui.OpenRatePanel", "tap Gui.HideRatePanel", "tap Gui.OpenAppStorePage");
        Assert.False(gui.RatePanel.activeSelf);
        Assert.Contains("Opening market://details?id=com.placeholder.game", g.Output);
    }

    [Fact]
    public void RemoveAds_APurchaseIsDeclinedAndAdsStay()
    {
        using var g = new GameRun();
        // With the default store answer the purchase is declined, and the no-ads button and
        // setting stay as they were.
        g.Do("wait 1", "tap IapManager.BuyNoAds", "wait 0.1");
        Assert.Contains("Store: no_ads not paid: PaymentDeclined", g.Output);
        Assert.True(GameRun.Find<Gui>().noAdsButton.activeSelf);
        Assert.False(Prefs.NoAds);
    }

    [Fact]
    public void RemoveAds_ADuplicateAnswerSavesNoAds_AndALaterStartAsksAgain()
    {
        using var g = new GameRun();
        g.Do("wait 1");
        // A DuplicateTransaction answer counts as owned: NoAds=1 is saved and the button hides.
        UnityPurchasing.answer = PurchaseFailureReason.DuplicateTransaction;
        g.Do("tap IapManager.BuyNoAds", "wait 0.1");
        Assert.Contains("NoAds=1", File.ReadAllText(g.prefs));
        Assert.False(GameRun.Find<Gui>().noAdsButton.activeSelf);

        // After a restart, output from 0.5 second on must show a new store request, which is
        // declined.
        g.Start();
        g.Do("wait 0.5");
        int from = g.Output.Length;
        g.Do("wait 1");
        Assert.Contains("Store: no_ads not paid: PaymentDeclined", g.Output.Substring(from));
    }

    [Fact]
    public void Progress_SurvivesARestart()
    {
        // The de-DE locale, with level 3 and score 10 saved, is followed by accepting consent.
        using var g = new GameRun("de-DE", before: r => File.WriteAllText(r.prefs, "GameLevel=3\nGameScore=10\n"));
        g.Do("wait 0.1", "tap GdprManager.GdprConsentTrue", "tap Init.InitLoadGame");
        g.FinishLevel();
        // The finish makes level 4; then ball 1, camera 1 and sound off are chosen, and the
        // resulting score is read from Prefs.
        g.Do("tap Gui.OpenBallScreen", "touch 800 900", "drag 600 900", "release", "tap Skin.SelectThisBall", "tap Gui.CloseBallScreen",
            "tap CameraManager.ChangeCamera", "tap Gui.SoundButton");
        int score = Prefs.GameScore;

        // After the restart every choice above must come back without being asked again.
        g.Start("de-DE");
        g.Do("wait 1");
        var gui = GameRun.Find<Gui>();
        Assert.Equal("Game", SceneManager.current);
        Assert.Equal("4", gui.levelText.text);
        Assert.Equal(score + " SCORE", gui.textTotalScore.text);
        Assert.Same(GameRun.Find<Skin>().BallMaterials[1], GameRun.Ball.GetComponent<Renderer>().material);
        Assert.Equal("TOP CAM", GameRun.Find<CameraManager>().cameraButtonText.text);
        Assert.Equal("SoundOff", gui.SoundButtonImage.sprite.name);
    }

    [Fact]
    public void Decorations_TurnAndEffectsRemoveThemselves()
    {
        // The de-DE locale keeps the Init scene, and its loading icon, on screen long enough to
        // check.
        using var g = new GameRun("de-DE");
        var icon = GameRun.Find<LoadingRotate>().loadingIcon;
        g.Do("wait 0.2");
        Assert.NotEqual(0f, icon.localEulerAngles.z);
        g.Do("tap GdprManager.GdprConsentTrue", "tap Init.InitLoadGame", "wait 1");
        // Turn reads the world rotation of the first component of the given type.
        Quaternion Turn<T>() where T : Component => GameRun.Find<T>().transform.rotation;
        Transform crystal = GameRun.Find<Collect>().transform, inner = GameRun.Find<CollectRotate>().transform;
        Quaternion home = Turn<RotateThis>();
        g.Do("wait 0.1");
        Assert.NotEqual(home, Turn<RotateThis>());
        Assert.Same(crystal, inner.parent);
        // The crystal and its inner child turn opposite ways, shown by the signs of their rotation
        // y.
        Assert.True(crystal.rotation.y > 0 && inner.rotation.y < 0);
        g.Do("tap Gui.OpenBallScreen");
        Quaternion ball = Turn<RotateBall>();
        g.Do("wait 0.1");
        Assert.NotEqual(ball, Turn<RotateBall>());
        g.Do("tap Gui.CloseBallScreen", Play, "wait 1");
        g.RollAlongRoad(GameRun.TileOf(crystal.gameObject));
        g.Do("wait 1.1");
        // 1.1 seconds after the pickup the inner transform and the tagged effect are gone, and the
        // CollectEffect component goes within 3 more seconds.
        Assert.DoesNotContain(inner, Object.FindObjectsOfType(typeof(Transform)));
        Assert.Null(GameObject.FindGameObjectWithTag("CollectEffect"));
        g.Do("wait 3");
        Assert.Null(GameRun.Find<CollectEffect>());
    }
}
