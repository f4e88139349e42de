// Builds the game's two scenes, "Init" and "Game", in code, as the engine would load them from the
// scene files: every object, component and field value that the scripts read. Art is blank
// placeholders; store ids are placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    public static void Register()
    {
        // Each name maps to the builder that fills that scene; Program loads "Init" first.
        SceneManager.Register("Init", BuildInit);
        SceneManager.Register("Game", BuildGame);
    }

    static void BuildInit()
    {
        // With a null parent the canvas stays a root object; the loading icon is its child.
        Transform canvas = Ui("Canvas", null).transform;
        var init = new GameObject("Init");
        init.AddComponent<Init>();
        // The Init scene gets its own GdprManager and consent panels, built by the same helper the
        // Game scene uses.
        ConsentPanels(init.AddComponent<GdprManager>(), canvas);
        var loading = init.AddComponent<LoadingRotate>();
        loading.loadingIcon = (RectTransform)Image("LoadingIcon", canvas).transform;
        loading.rotateTime = 0.1f;
        loading.nextAngle = -30f;
    }

    static void BuildGame()
    {
        // Map before GameManager, Color before the home screen, so each Start finds what it reads.
        var manager = new GameObject("GameManager");
        Map map = manager.AddComponent<Map>();
        Color color = manager.AddComponent<Color>();
        Gui gui = manager.AddComponent<Gui>();
        manager.AddComponent<GameManager>();
        CameraManager cameras = manager.AddComponent<CameraManager>();
        Skin skin = manager.AddComponent<Skin>();
        Share share = manager.AddComponent<Share>();
        Audio audio = manager.AddComponent<Audio>();
        GdprManager gdpr = manager.AddComponent<GdprManager>();

        Transform canvas = Ui("CanvasGame", null).transform;
        // Gui keeps the game canvas; most panels below hang from it.
        gui.canvasGame = canvas;

        // Header: level, score and timer.
        GameObject header = Animated("GameHeader", canvas);
        gui.levelText = Label("LevelText", header.transform);
        gui.textTotalScore = Label("TotalScoreText", header.transform);
        gui.textAddScore = Label("AddScoreText", header.transform);
        Image scoreIcon = Image("ScoreIcon", header.transform);
        gui.scoreIconPos = scoreIcon.transform;
        // The score icon is the only UI object given a position here; every other transform keeps
        // its default.
        gui.scoreIconPos.position = new Vector3(390f, 900f, 0f);
        gui.timeImage = Animated("TimeIcon", header.transform);
        gui.leftTimeText = Label("LeftTimeText", header.transform);
        gui.timeBarLeft = Image("TimeBarLeft", header.transform);
        gui.timeBarRight = Image("TimeBarRight", header.transform);
        gui.gameHeader = header;
        gui.gameBack = Animated("BackHome", canvas);

        gui.gameTitleObj = Animated("GameTitle", canvas);
        gui.gameTitleText = Label("GameTitleText", gui.gameTitleObj.transform);
        // The title starts hidden, like the other panels switched off below.
        gui.gameTitleObj.SetActive(false);

        // Footer buttons.
        gui.gameFooter = Animated("GameFooter", canvas);
        Transform footer = gui.gameFooter.transform;
        // Order matters: index 4 is the camera button, whose empty label goes to CameraManager,
        // and the same array becomes Color's footerTexts further down.
        Text[] footerTexts = { Label("SettingsButton", footer, "SETTINGS"), Label("ShareButton", footer, "SHARE"),
            Label("LeaderboardButton", footer, "LEADERBOARD"), Label("BallsButton", footer, "BALLS"), Label("CameraButton", footer) };
        cameras.cameraButtonText = footerTexts[4];
        gui.SoundButtonImage = Image("SoundButton", footer);
        // The sprites are named so that Show prints [SoundOn] or [SoundOff] for the sound button.
        gui.SoundButtonOn = new Sprite { name = "SoundOn" };
        gui.SoundButtonOff = new Sprite { name = "SoundOff" };
        gui.noAdsButton = Label("NoAdsButton", footer, "NO ADS").gameObject;
        // The same object becomes IapManager's removeAdsButton further down.
        gui.noAdsButton.AddComponent<RemoveAdsButton>();
        gui.gdprButton = Label("GdprButton", footer, "PRIVACY").gameObject;
        gui.restoreButton = Label("RestoreButton", footer, "RESTORE").gameObject;
        gui.settingsPanel = Label("SettingsPanel", canvas, "SETTINGS").gameObject;

        // Retry, continue and next areas.
        gui.gameRetryAreaObj = Animated("GameRetryArea", canvas);
        // Animated has just added this Animator, so GetComponent finds it.
        gui.gameRetryArea = gui.gameRetryAreaObj.GetComponent<Animator>();
        gui.gameNextAreaObj = Animated("GameNextArea", canvas);
        gui.gameNextArea = gui.gameNextAreaObj.GetComponent<Animator>();
        Transform retry = gui.gameRetryAreaObj.transform;
        // The order is used twice: index 2, CONTINUE, becomes continueActiveButton and is hidden
        // at start, and the whole array becomes Color's gameButtonsTexts; NEXT hangs from the next
        // area, not the retry area.
        Text[] buttonTexts = { Label("RetryButton", retry, "RETRY"), Label("NewMapButton", retry, "NEW ROAD"),
            Label("ContinueButton", retry, "CONTINUE +5s"), Label("NextButton", gui.gameNextAreaObj.transform, "NEXT") };
        gui.continueActiveButton = buttonTexts[2].gameObject;
        gui.continueActiveButton.SetActive(false);
        gui.newLevelUnlocked = Ui("NewLevelUnlocked", canvas);
        gui.newLevelUnlockedText = Label("NewLevelUnlockedText", gui.newLevelUnlocked.transform);

        // Rate panel.
        gui.blackTranBg = Image("BlackTranBg", canvas).gameObject;
        gui.RatePanel = Label("RatePanel", canvas, "RATE US").gameObject;
        gui.blackTranBg.SetActive(false);
        gui.RatePanel.SetActive(false);

        // Ball screen and the three preview balls.
        gui.ballScreen = Ui("BallScreen", canvas);
        // The ball screen's own Image is its background, passed to Color as ballSelectBg.
        Image ballSelectBg = gui.ballScreen.AddComponent<Image>();
        skin.BallSelectButtonText = Label("BallSelectButton", gui.ballScreen.transform);
        skin.BallLockedReqTText = Label("BallRequirements", gui.ballScreen.transform);
        skin.LockedBall = Image("LockedBall", gui.ballScreen.transform).gameObject;
        skin.UnlockedBall = Image("UnlockedBall", gui.ballScreen.transform).gameObject;
        gui.ballScreen.SetActive(false);
        // The select area is a plain root object, not under the canvas; its three preview balls
        // are its children, so hiding it at the end of this block hides them too.
        gui.ballSelect = new GameObject("BallSelectArea");
        GameObject PreviewBall(string name)
        {
            var ball = new GameObject(name);
            // With false the ball keeps its local transform, now relative to the area.
            ball.transform.SetParent(gui.ballSelect.transform, false);
            ball.AddComponent<Renderer>();
            ball.AddComponent<RotateBall>().rotationSpeed = 40;
            return ball;
        }
        skin.BallSelect = PreviewBall("BallSelect");
        skin.BallSelectLeft = PreviewBall("BallSelectLeft");
        skin.BallSelectRight = PreviewBall("BallSelectRight");
        gui.ballSelect.SetActive(false);
        // Parallel arrays, one entry per ball in the same order as BallMaterials: ball 1 has id 1,
        // level 3, score 10, status 0 and the BallRed material; ball 0 alone has status 1.
        skin.BallIds = new[] { 0, 1, 2 };
        skin.BallLevels = new[] { 0, 3, 6 };
        skin.BallScores = new[] { 0, 10, 30 };
        skin.BallStatus = new[] { 1, 0, 0 };
        skin.BallMaterials = new[] { new Material { name = "BallWhite" }, new Material { name = "BallRed" }, new Material { name = "BallGold" } };

        ConsentPanels(gdpr, canvas);

        // The purchase manager sits on its own root object; its three panels are built on the game
        // canvas and start hidden.
        var iap = new GameObject("IapManager").AddComponent<IapManager>();
        iap.Blackbg = Image("IapBlackBg", canvas).gameObject;
        iap.closeAcceptCanvas = Label("IapThanks", canvas, "ADS REMOVED").gameObject;
        iap.closeNoCanvas = Label("IapFailed", canvas, "PURCHASE FAILED").gameObject;
        foreach (GameObject panel in new[] { iap.Blackbg, iap.closeAcceptCanvas, iap.closeNoCanvas }) panel.SetActive(false);
        iap.removeAdsButton = gui.noAdsButton;

        new GameObject("TouchControl").AddComponent<TouchControl>();
        var touchPlay = new GameObject("TouchPlay").AddComponent<TouchPlay>();
        touchPlay.touchPlay = Ui("TouchPlay", canvas);
        touchPlay.touchPlayBg = Ui("TouchPlayBg", canvas);

        // Two game cameras and the ball-view camera last.
        cameras.CameraId = new[] { 0, 1, 2 };
        cameras.CameraName = new[] { "BACK CAM", "TOP CAM", "BALL CAM" };
        cameras.CameraBackPos = new[] { 4f, 1.5f, 3f };
        cameras.GameCamerasObj = cameras.CameraName.Select(name => new GameObject(name)).ToArray();
        cameras.GameCameras = cameras.GameCamerasObj.Select(go => go.AddComponent<Camera>()).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // Height comes from the inline array and depth from CameraBackPos: TOP CAM, i = 1,
            // stands at (0, 9, -1.5).
            cameras.GameCamerasObj[i].transform.position = new Vector3(0f, new[] { 5f, 9f, 1.5f }[i], -cameras.CameraBackPos[i]);
            // All three cameras start inactive.
            cameras.GameCamerasObj[i].SetActive(false);
        }

        // Audio finds sounds by these names, and an unknown name plays nothing; only Timer loops.
        audio.sounds = new[] { "Button", "Footer_Button", "Death", "Retry", "Timer", "Coin", "Finish" }
            .Select(name => new Sound { soundName = name, soundClip = new AudioClip { name = name }, soundVolume = 1f, soundPitch = 1f, soundLoop = name == "Timer" })
            .ToArray();

        share.googlePlayStoreId = "com.placeholder.game";
        share.itunesStoreId = "0000000000";

        // Three colour themes: every colour array of Color holds one colour a theme.
        string[] materials = { "Collect", "Confetti", "EndRoad", "Road", "Skybox", "StartRoad", "Shadow", "CollectEffect" };
        color.objectsMatarials = materials.Select(name => new Material { name = name }).ToArray();
        // Every public string[] field of Color gets three entries, one per theme: fields whose
        // names contain "Text" get the first set, all others the second.
        foreach (FieldInfo f in typeof(Color).GetFields().Where(f => f.FieldType == typeof(string[])))
            f.SetValue(color, f.Name.Contains("Text") ? new[] { "FFFFFFFF", "1A1A2EFF", "FFF8E1FF" } : new[] { "3F51B5FF", "FFC107FF", "009688FF" });
        color.headerTexts = new[] { gui.levelText, gui.textTotalScore, gui.textAddScore, gui.leftTimeText };
        color.headerImages = new[] { scoreIcon, gui.timeBarLeft, gui.timeBarRight };
        color.footerTexts = footerTexts;
        color.footerImages = new[] { gui.SoundButtonImage };
        color.gameButtonsTexts = buttonTexts;
        // The game button images and icons get empty arrays rather than null.
        color.gameButtonsImages = new Image[0];
        color.gameButtonsIcons = new Image[0];
        color.titleText = gui.gameTitleText;
        color.ballSelectBg = ballSelectBg;
        color.ballSelectTexts = new[] { skin.BallSelectButtonText, skin.BallLockedReqTText };
        // These GetComponent calls find the Images that the Image helper added.
        color.ballSelectImages = new[] { skin.LockedBall.GetComponent<Image>(), skin.UnlockedBall.GetComponent<Image>() };

        // Prefabs.
        var shadow = Prefab("Shadow", "Shadow", color.objectsMatarials[6]);
        Transform Tile(string name, Material material)
        {
            GameObject tile = Prefab(name, "Road", material);
            // Every tile gets a 1 x 0.82 x 1 box collider.
            tile.AddComponent<BoxCollider>().size = new Vector3(1f, 0.82f, 1f);
            return tile.transform;
        }
        map.startPrefab = Tile("StartRoad", color.objectsMatarials[5]);
        map.roadPrefab = Tile("Road", color.objectsMatarials[3]);
        map.endPrefab = Tile("EndRoad", color.objectsMatarials[2]);
        // The ball prefab starts with the first ball's material, BallWhite.
        var ballPrefab = Prefab("Ball", "Ball", skin.BallMaterials[0]);
        ballPrefab.AddComponent<SphereCollider>().radius = 0.25f;
        ballPrefab.AddComponent<Ball>().shadowTransform = shadow.transform;
        map.ballPrefab = ballPrefab.transform;
        var crystal = Prefab("Collect", "Collect", color.objectsMatarials[0]);
        // The crystal's box collider is a trigger, 0.3 on each side.
        crystal.AddComponent<BoxCollider>().isTrigger = true;
        crystal.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        crystal.AddComponent<Collect>().rotationSpeed = 90;
        // The inner piece is Untagged, so FindGameObjectsWithTag("Collect"), as Show uses it,
        // lists only the outer crystal.
        GameObject inner = Prefab("CollectInner", "Untagged", color.objectsMatarials[0]);
        inner.AddComponent<CollectRotate>().rotationSpeed = 60;
        // Parented with its local transform kept, so it moves with the crystal prefab.
        inner.transform.SetParent(crystal.transform, false);
        map.collectPrefab = crystal.transform;
        var pickup = Prefab("CollectEffect", "CollectEffect", color.objectsMatarials[7]);
        pickup.AddComponent<DestroyThis>().destroyTime = 1f;
        map.collectEffect = pickup.transform;
        var confetti = Prefab("Confetti", "Confetti", color.objectsMatarials[1]);
        confetti.AddComponent<DestroyThis>().destroyTime = 3f;
        gui.confettiPrefab = confetti.transform;
        // The score effect is a UI image with no parent, made into a prefab for Gui.
        GameObject scoreEffect = Image("ScoreEffect", null).gameObject;
        scoreEffect.AddComponent<CollectEffect>();
        gui.scoreImageEffect = Engine.Prefab(scoreEffect.transform);

        GameObject home = Ui("GameHome", null);
        // The home screen is tagged GameHome and, like the score effect, kept only as a prefab in
        // Gui.
        home.tag = "GameHome";
        GameHome homeColors = home.AddComponent<GameHome>();
        home.AddComponent<TouchPlayStart>();
        home.AddComponent<RotateThis>().rotationSpeed = 20;
        homeColors.logoImage = Image("Logo", home.transform);
        homeColors.touchAnim1 = Image("TouchAnim1", home.transform);
        homeColors.touchAnim2 = Image("TouchAnim2", home.transform);
        homeColors.touchAnim3 = Image("TouchAnim3", home.transform);
        homeColors.touchPlayText = Label("TouchPlayText", home.transform, "TOUCH TO PLAY");
        gui.gameHome = Engine.Prefab(home.transform);
    }

    /// <summary>
    /// Shared by both scenes; CloseAllGdprPanel runs last, once all four panel fields are set.
    /// </summary>
    static void ConsentPanels(GdprManager gdpr, Transform canvas)
    {
        gdpr.gdprBlackbg = Image("GdprBlackBg", canvas).gameObject;
        gdpr.gdprConsent = Label("GdprConsent", canvas, "Can we use your data to show you personalised ads? YES / NO").gameObject;
        gdpr.gdprPersonalized = Label("GdprPersonalized", canvas, "You will see personalised ads.").gameObject;
        gdpr.gdprRandom = Label("GdprRandom", canvas, "You will see ads that are not personalised.").gameObject;
        gdpr.CloseAllGdprPanel();
    }

    /// <summary>
    /// Every prefab gets its tag and a Renderer with the given material before Engine.Prefab takes
    /// it.
    /// </summary>
    static GameObject Prefab(string name, string tag, Material material)
    {
        var go = new GameObject(name) { tag = tag };
        go.AddComponent<Renderer>().material = material;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Every UI object gets a RectTransform; a null parent leaves it at the root, and SetParent
    /// with false keeps its local values.
    /// </summary>
    static GameObject Ui(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Animated(string name, Transform parent)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// Labels without a text argument start empty, like the camera button label.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The method shares its name with the Image type: calls with arguments reach this helper,
    /// while the return type is the UI Image.
    /// </summary>
    static Image Image(string name, Transform parent) => Ui(name, parent).AddComponent<Image>();
}
