/*
 * Builds a complete, repeatable scene in code for one build edition, using placeholder art and
 * sound that are identified only by name. Build resets Engine, seeds the random generator, clears
 * Host's screen memory and starts fresh name caches. It then creates every prefab before the
 * objects that refer to them, wires all scripts on GameController together with their data, and
 * ends the scene. The small helpers (Obj, Item, Button, Image, Text, Screen, Manager, SubManager,
 * Prefab) lay out each screen as children of a manager object, with positions and centred pixel
 * rectangles. Tex and Clip return one shared object per name within a build, which is what lets
 * Host compare button textures by reference.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds what the game's scene would hold: the GameController object with its scripts joined, the
/// main camera, the two screen managers, every screen and pop-up as a prefab, the ball, AI, shadow,
/// drop-mark and scroll-camera prefabs, the court (net, swipe surfaces, serve points) and the data
/// the inspector would hold. Art and sound are blank placeholders with a name.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Layer 8; userInput gets the mask 1 &lt;&lt; 8 = 256, and only HiddenPlane and SwipeWall are
    /// put on this layer.
    /// </summary>
    public const int SwipeLayer = 8;

    /// <summary>
    /// These three are set during Build and keep pointing at the objects of the latest build.
    /// </summary>
    public static GameObject GameController;
    public static GameObject MainCamera;
    public static GameObject Net;

    /// <summary>
    /// ChallengerNames and ChallengerSets are read by the same challenger index 0 to 9. A name also
    /// makes up that challenger's portrait texture, "ai_" plus the name.
    /// </summary>
    public static readonly string[] ChallengerNames =
        { "Ray", "Lena", "Marco", "Yuki", "Sven", "Priya", "Diego", "Olga", "Kwame", "Ivan" };
    public static readonly int[] ChallengerSets = { 1, 1, 3, 3, 3, 3, 5, 5, 5, 5 };
    /// <summary>
    /// Starting coins, given to PlayerScript.TotalCoin.
    /// </summary>
    public const int StartCoins = 2000;
    /// <summary>
    /// Both PlayerScript.PlayerAvatar and the avatar selection buttons take these textures, and
    /// through the Tex cache they share the same objects.
    /// </summary>
    public static readonly string[] AvatarNames = { "Avatar1", "Avatar2", "Avatar3", "Avatar4" };

    /// <summary>
    /// One shop paddle: name, speed, power and coin cost.
    /// </summary>
    struct Paddle
    {
        public string name; public float speed, power; public int cost;
        public Paddle(string n, float s, float p, int c) { name = n; speed = s; power = p; cost = c; }
    }
    /// <summary>
    /// Index 0 is the paddle the player starts with; Build marks it active and the rest locked, and
    /// the shop labels it "Using".
    /// </summary>
    static readonly Paddle[] Paddles =
    {
        new Paddle("Starter", 50, 50, 0), new Paddle("Bamboo", 55, 60, 1500),
        new Paddle("Carbon", 65, 60, 3000), new Paddle("Titan", 60, 75, 5000),
        new Paddle("Falcon", 80, 65, 8000), new Paddle("Thunder", 85, 85, 12000),
    };

    /// <summary>
    /// Name caches that Tex and Clip read; they are null until Build creates them and are replaced
    /// on every build, so assets are never shared between builds.
    /// </summary>
    static Dictionary<string, Texture2D> textures;
    static Dictionary<string, AudioClip> clips;

    /// <summary>Builds the whole scene for one build edition; Awake runs at the end. The seed makes
    /// a run repeatable (with 1 the player serves first).</summary>
    public static void Build(eEXTERNAL_Build_Type edition, int seed = 1)
    {
        // Engine.Reset runs before anything is created, and Host.Forget clears screen managers
        // that belong to the previous scene.
        Engine.Reset();
        Random.seed = seed;
        Host.Forget();
        textures = new Dictionary<string, Texture2D>();
        clips = new Dictionary<string, AudioClip>();
        Engine.BeginScene();

        // Prefabs first: what references them is built afterwards.
        GameObject scrollCamera = Obj("ScrollCamera");
        // This one scroll camera prefab is handed to the challenge list and to both shop tabs.
        scrollCamera.AddComponent<Camera>().fieldOfView = 60;
        Prefab(scrollCamera);

        GameObject ball = BallPrefab();
        GameObject aiPrefab = AIPrefab();

        // Screens the pop-up manager and GameManager use.
        GameObject win = ResultScreen<WinScreenGUIItemsManager>("WinScreen", "You win!");
        GameObject lose = ResultScreen<LoseScreenGUIItemsManager>("LoseScreen", "You lose");
        GameObject matchPoint = MatchPointPopUp();
        GameObject fault = TitlePopUp<faultScreenGUIItemsManager>("FaultScreenPopUp", "Fault");
        GameObject deuce = TitlePopUp<DeuceScreenGUIItemsManager>("DeucePopUp", "Deuce");
        GameObject score = ScorePopUp();
        GameObject advantage = AdvantagePopUp();
        GameObject setWinner = SetWinnerPopUp();

        // Screens of the main manager.
        GameObject loading = LoadingScreenPrefab();
        GameObject home = HomeScreen();
        GameObject challenge = ChallengeScreen(scrollCamera);
        GameObject shop = ShopScreen(scrollCamera);
        GameObject setting = SettingScreen();
        GameObject avatar = AvatarSelectionScreen();
        GameObject vs = PlayerVsAIScreen();
        GameObject gameArea = GameAreaScreen("GameAreaScreen", false);
        GameObject gameAreaAids = GameAreaScreen("GameAreaScreenAids", true);
        GameObject pause = PauseScreen();

        // Scene objects: the GameController first, so its scripts start before the screens.
        GameController = Obj("GameController");
        GameController.tag = "GameController";
        MainCamera = Obj("Main Camera");
        MainCamera.tag = "MainCamera";
        // The camera sits at z -9, behind the player's half (z -4.5 to 8), 2.5 up and tilted 8
        // degrees down.
        MainCamera.transform.position = new Vector3(0, 2.5f, -9f);
        MainCamera.transform.rotation = Quaternion.Euler(8, 0, 0);
        MainCamera.AddComponent<Camera>().fieldOfView = 60;
        Court();

        GameObject servePoint = Obj("PlayerServePoint");
        // The player's serve point is inside the player's half at z -4; the AI's is at z 19,
        // inside its half of z 8 to 20, and offset to x 1.
        servePoint.transform.position = new Vector3(0, 2.2f, -4f);
        GameObject aiServePoint = Obj("AIServePoint");
        aiServePoint.transform.position = new Vector3(1, 2.2f, 19f);

        GameObject mainManagerObj = Obj("MainScreenManager");
        ScreenManager mainManager = Manager(mainManagerObj, "mainManager", "LoadingScreen",
            loading, home, challenge, shop, setting, avatar, vs, gameArea, gameAreaAids, pause);
        GameObject popUpManagerObj = Obj("PopUpScreenManager");
        // The pop-up manager is given an empty default screen name.
        ScreenManager popUpManager = Manager(popUpManagerObj, "ScorePopManager", "", win, lose, matchPoint);

        GameObject gc = GameController;
        // Every game script except GUICamRot goes on the one GameController object; the fields
        // below connect them to each other.
        GameManager gm = gc.AddComponent<GameManager>();
        ScoreManager sm = gc.AddComponent<ScoreManager>();
        AIManager aim = gc.AddComponent<AIManager>();
        ChallengerStatus cs = gc.AddComponent<ChallengerStatus>();
        DataSaveDevice ds = gc.AddComponent<DataSaveDevice>();
        gc.AddComponent<AudioSource>();
        SoundManager sound = gc.AddComponent<SoundManager>();
        PlayerScript ps = gc.AddComponent<PlayerScript>();
        BallGenerator bg = gc.AddComponent<BallGenerator>();
        userInput ui = gc.AddComponent<userInput>();
        ExternalInterfaceHandler ext = gc.AddComponent<ExternalInterfaceHandler>();
        gc.AddComponent<SharedScreenManagerHandler>();
        // GUICamRot sits on the main camera and is given the camera's own transform.
        GUICamRot camRot = MainCamera.AddComponent<GUICamRot>();
        camRot.myTransform = MainCamera.transform;

        ext.BuildType = edition;

        gm._pfFault = fault; gm._pfScorepopup = score; gm._pfAdvantage = advantage;
        gm._pfDeuce = deuce; gm._pfwinset = setWinner;
        gm._sScoreManager = sm; gm._saimanager = aim; gm._sguicamRot = camRot; gm._suserInput = ui;
        gm._sChallengerStatus = cs; gm.scrDataSaveDevice = ds;
        gm.MainScreenManager = mainManager; gm.PopUpScreenManager = popUpManager;
        gm._sCallingPopUpScreen = "";
        gm.RequiredNoForRateApp = 5;
        gm.NetObj = Net;

        sm.PopUpScreenManager = popUpManager; sm.mScrChallengerStatus = cs;
        sm._sGameManager = gm; sm._sBallGenerator = bg;

        aim.aiPrefab = aiPrefab;
        // There are ten AI profiles and ten challenger records, one per name, filled in by the
        // same loop.
        aim.AI = new AIManager.AIProperties[10];
        cs._dataSavedevice = ds;
        cs.challengerData = new ChallengerStatus.challengerStatusData[10];
        for (int i = 0; i < 10; i++)
        {
            aim.AI[i] = AIProfile(i);
            cs.challengerData[i] = new ChallengerStatus.challengerStatusData
            {
                AIName = ChallengerNames[i],
                _iSetValue = ChallengerSets[i],
                challengerstat = i == 0 ? ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin
                                        : ChallengerStatus.challengerStatusData.challengerStat.invincible,
            };
        }

        sound._dataSavedevice = ds;
        sound.addCoinSound = Clip("add_coin"); sound.BallBounceSound = Clip("ball_bounce");
        sound.AIBallReturnSound = Clip("ai_return"); sound.BallHitNetSound = Clip("ball_net");
        sound.BallHitEnvSound = Clip("ball_env"); sound.BallGenerationsound = Clip("ball_spawn");
        sound.faultSound = Clip("fault"); sound.guiSound = Clip("gui_music");
        sound.gamePlaySound = Clip("gameplay_music"); sound.SetWinSound = Clip("set_win");
        sound.SetLostSound = Clip("set_lost"); sound.GameWinSound = Clip("game_win");
        sound.GameLostSound = Clip("game_lost"); sound.normalButtonSound = Clip("button");
        sound.DeuceSound = Clip("deuce"); sound.serveSound = Clip("serve");
        sound.setPointSound = Clip("set_point"); sound.serveChangeSound = Clip("serve_change");
        sound.matchPointSound = Clip("match_point"); sound.purchaseSuccessfull = Clip("purchase");
        sound.serveUnsucessSound = Clip("serve_miss");
        // Shot sounds are stored in the order drop, lob, smash, power.
        sound.ShotSound = new[] { Clip("shot_drop"), Clip("shot_lob"), Clip("shot_smash"), Clip("shot_power") };

        ps.scrDataSaveDevice = ds;
        ps.TotalCoin = StartCoins;
        ps.PlayerAvatar = new Texture[AvatarNames.Length];
        for (int i = 0; i < AvatarNames.Length; i++)
            ps.PlayerAvatar[i] = Tex(AvatarNames[i]);
        // The paddle table gives PlayerScript one racket entry per Paddles row, in the same order.
        ps.PlayerRacketProperties = new PlayerScript.PlayerRacket[Paddles.Length];
        for (int i = 0; i < Paddles.Length; i++)
        {
            ps.PlayerRacketProperties[i] = new PlayerScript.PlayerRacket
            {
                PlayerRacketName = Paddles[i].name, Speed = Paddles[i].speed, Power = Paddles[i].power,
                CostPrice = Paddles[i].cost,
                eStatusType = i == 0 ? PlayerScript.PlayerRacket.eStatus.active : PlayerScript.PlayerRacket.eStatus.locked,
            };
        }

        bg.trainingBall = ball;
        // Balls are spawned from the two serve points, and the ball prefab is the one built at the
        // start of Build.
        bg.generationPoint = servePoint.transform;
        bg.generationPointAI = aiServePoint.transform;
        bg.cameraMain = MainCamera;

        // The mask lets only swipe-layer colliders be hit: 1 << 8 = 256.
        ui.userControlLayer = 1 << SwipeLayer;
        ui.speed = 10f;
        ui.angleAlphaLob = 30f;
        ui.angleAlphaServe = 7f;
        ui.angleAlphaDrop = 25f;
        ui.limitZDifference = 2f;
        ui.referencePointR = 4f;
        ui.referencePointL = -4f;
        // These five heights are the same values that the ball prefab's expectedHightPos uses.
        ui.expectedHightPosAI = new[] { 0.8f, 1.1f, 1.4f, 1.7f, 2.0f };

        Engine.EndScene();
    }

    // ---------------------------------------------------------------- court and game prefabs

    /// <summary>Net at z 8; the player's half z -4.5..8, the AI's 8..20; swipe surfaces in front of
    /// the main camera on the swipe layer.</summary>
    static void Court()
    {
        GameObject court = Obj("Court");
        court.transform.position = new Vector3(0, 0, 7.75f);

        Net = Obj("Net");
        Net.tag = "net";
        // The net box is 11 wide and centred 0.45 up with a height of 0.9, so it covers y 0 to 0.9
        // at z 8.
        Net.transform.position = new Vector3(0, 0, 8f);
        BoxCollider netBox = Net.AddComponent<BoxCollider>();
        netBox.center = new Vector3(0, 0.45f, 0);
        netBox.size = new Vector3(11f, 0.9f, 0.1f);
        Net.AddComponent<Animation>();

        // Rays from the camera through the lower screen meet the plane; higher ones the wall.
        GameObject plane = Obj("HiddenPlane");
        plane.tag = "HiddenPlane";
        plane.layer = SwipeLayer;
        // The plane's 12.5 depth centred on z -5.75 spans z -12 to 0.5. The wall centred at y 5
        // with height 8 spans y 1 to 9 at z 0.5. The two meet at y 1, z 0.5.
        plane.transform.position = new Vector3(0, 1f, -5.75f);
        BoxCollider planeBox = plane.AddComponent<BoxCollider>();
        planeBox.size = new Vector3(30f, 0.1f, 12.5f);   // up to the wall: no ray slips between
        // Both surfaces are triggers, so they can be hit by rays on the swipe layer without
        // blocking any physics bodies.
        planeBox.isTrigger = true;

        GameObject wall = Obj("SwipeWall");
        wall.tag = "wall";
        wall.layer = SwipeLayer;
        wall.transform.position = new Vector3(0, 5f, 0.5f);
        BoxCollider wallBox = wall.AddComponent<BoxCollider>();
        wallBox.size = new Vector3(30f, 8f, 0.2f);
        wallBox.isTrigger = true;
    }

    static GameObject BallPrefab()
    {
        GameObject shadow = Obj("Shadow");
        // The shadow and the drop mark become prefabs before the ball, because the ball's scripts
        // refer to them.
        shadow.transform.position = new Vector3(0, 0.17f, 0);
        Prefab(shadow);
        GameObject dropMark = Obj("DropMark");
        Prefab(dropMark);

        GameObject ball = Obj("trainingBall");
        ball.tag = "Ball";
        ball.AddComponent<SphereCollider>().radius = 0.1f;
        Rigidbody body = ball.AddComponent<Rigidbody>();
        // The ball is kinematic and has no gravity, so its movement comes from trainingBallScript
        // rather than from physics.
        body.isKinematic = true;
        body.useGravity = false;
        trainingBallScript script = ball.AddComponent<trainingBallScript>();
        script.limitpointX = 4.25f;
        script.limitPointY = 0.2f;
        script.expectedHightPos = new[] { 0.8f, 1.1f, 1.4f, 1.7f, 2.0f };
        script.texturePrefab = dropMark;
        ball.AddComponent<ShadowScript>().shadowPrefab = shadow;
        return Prefab(ball);
    }

    static GameObject AIPrefab()
    {
        GameObject ai = Obj("AIPlayer");
        ai.tag = "AI";
        // The AI starts at z 21, just behind its half of the court. Its trigger box is 2.6 high
        // and centred at y 1.3, so it covers y 0 to 2.6.
        ai.transform.position = new Vector3(0, 1.3f, 21f);
        BoxCollider reach = ai.AddComponent<BoxCollider>();
        reach.size = new Vector3(2.5f, 2.6f, 1.5f);
        reach.isTrigger = true;
        Rigidbody body = ai.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        // The animated model is a child of the AI object, so it moves with it.
        GameObject model = Obj("AIModel", ai);
        model.AddComponent<Animation>();
        AIController c = ai.AddComponent<AIController>();
        c.aiDefaultPosition = new Vector3(0, 1.3f, 21f);
        c.aiDefaultVelocity = Vector3.zero;
        c.AIName = "";
        c.dropBallPositionServePos1 = new Vector3(2f, 0.2f, 5f);
        c.dropBallPositionServePos2 = new Vector3(-2f, 0.2f, 5f);
        c.dropPositionBallMin = -5f;
        c.dropPositionBallMax = 5f;
        c.pointStamina = 100f;
        // The per-prefab probability and angle tables are left empty here; AIProfile holds the
        // tables that are filled in.
        c.shotSelctionProbability = new float[0];
        c.shotVariationProbability = new float[0];
        c.throwAngle = new float[0];
        c.zPositiontarget = new float[0];
        return Prefab(ai);
    }

    /// <summary>Challenger i: later ones run faster, tire less and place the ball better.</summary>
    static AIManager.AIProperties AIProfile(int i)
    {
        // k runs from 0 for the first challenger to 1 for the tenth. For i=0 the values are
        // maxReachedSpeed 16, reset speed 5, stamina factor 60, serve distance 5 and stamina 90.
        // For i=9 they are 10, 8, 30, 8 and 100.
        float k = i / 9f;
        return new AIManager.AIProperties
        {
            AIname = ChallengerNames[i],
            // Full speed while its stamina / 5 reaches maxReachedSpeed; each return costs stamina.
            maxReachedSpeed = 16f - 6f * k,
            resetSpeedtoInitialPos = 5f + 3f * k,
            staminaReducingFactor = 60f - 30f * k,
            servedistanceReached = 5f + 3f * k,
            throwAngleServe = 8f,
            stamina = 90f + 10f * k,
            shotSelectionProbability = new[] { 0.3f, 0.25f, 0.2f, 0.15f, 0.1f },
            shotVariationProbability = new[] { 0.2f + 0.2f * k, 0.3f, 0.3f - 0.05f * k, 0.2f - 0.15f * k },
            angleSelection = new[] { 16f, 14f, 12f, 12f, 15f, 12f },
            zPositionSelection = new[] { 2f, 0f, 1f, 3f, 4f, 3f },
            AIpic = Tex("ai_" + ChallengerNames[i]),
            _timeVlaue = 1f,
        };
    }

    // ---------------------------------------------------------------- main manager's screens

    static GameObject LoadingScreenPrefab()
    {
        GameObject s = Screen<LoadingScreen>("LoadingScreen");
        Image(s, "Splash", 0.5f, 0.6f, "splash", 400, 200);
        Text(s, "LoadingText", 0.5f, 0.3f, "Loading...");
        return Prefab(s);
    }

    static GameObject HomeScreen()
    {
        HomeScrenGUIItemsManager m;
        // Item positions are fractions of the screen from the bottom left, and each element's
        // pixel rectangle is centred on that point.
        GameObject s = Screen("HomeScreenButton", out m);
        Text(s, "Title", 0.5f, 0.9f, "Tennis");
        // The home manager keeps the avatar button itself; for the other buttons it keeps their
        // game objects.
        m.playerAvtar = Button(s, "AvtarButton", 0.1f, 0.85f, 96, 96);
        Button(s, "Play", 0.5f, 0.62f);
        Button(s, "Tournament", 0.5f, 0.5f);
        Button(s, "Shop", 0.3f, 0.35f);
        Button(s, "Setting", 0.7f, 0.35f);
        m.RemoveAdsButton = Button(s, "RemoveAdsButton", 0.88f, 0.88f).gameObject;
        m.UnlockAllChallenge = Button(s, "UnlockAllChallengeButton", 0.88f, 0.76f).gameObject;
        m.Achivement = Button(s, "Achievement", 0.12f, 0.12f).gameObject;
        m.Achievementtext = Text(s, "AchievementText", 0.32f, 0.12f, "Achievements").gameObject;
        m.MoreGames = Button(s, "MoreGamesButton", 0.88f, 0.12f).gameObject;
        return Prefab(s);
    }

    static GameObject ChallengeScreen(GameObject scrollCamera)
    {
        // The list screen lives in its own sub screen manager, in the middle band of the screen.
        ChallengeListScreenGUIItemsManager list;
        // The list screen is built and made a prefab first, then wrapped in a sub-manager prefab
        // that the challenge screen refers to.
        GameObject l = Screen("ChallengeListScreen", out list);
        list._scrollCameraPrefab = scrollCamera;
        list.UnlockedChallenger = new ChallengeListScreenGUIItemsManager.UnlockedChallengerComponent[10];
        list.LockedChallenger = new ChallengeListScreenGUIItemsManager.LockedChallengerComponenet[10];
        for (int i = 0; i < 10; i++)
        {
            int n = i + 1;
            // The ten challengers sit in a five-by-two grid: x = 0.1 + 0.2 * (i % 5) gives 0.1,
            // 0.3, 0.5, 0.7 and 0.9, on row y 0.68 for the first five and 0.32 for the rest.
            float x = 0.1f + 0.2f * (i % 5), y = i < 5 ? 0.68f : 0.32f;
            Button(l, "Challenge" + n + "button", x, y, 150, 110);
            var u = new ChallengeListScreenGUIItemsManager.UnlockedChallengerComponent();
            // The portrait, set count, difficulty parts and lock image all start hidden; only the
            // button is visible when the screen is built.
            u._gChallengerImage = Hidden(Image(l, "ChallengerImage" + n, x, y + 0.03f, "ai_" + ChallengerNames[i], 64, 64));
            u._gsetText = Hidden(Text(l, "SetText" + n, x + 0.06f, y - 0.07f, "0"));
            u._gdifficultyObjBG = Hidden(Image(l, "DifficultyBG" + n, x - 0.03f, y - 0.07f, "difficulty_bg", 60, 14));
            // Difficulty stars grow by one every two challengers: 1 + i / 2 gives one star for
            // challengers 1 and 2 and five stars for challengers 9 and 10.
            int stars = 1 + i / 2;
            u._gdifficultyObj = new GameObject[stars];
            for (int j = 0; j < stars; j++)
                u._gdifficultyObj[j] = Hidden(Image(l, "Difficulty" + n + "_" + (j + 1), x - 0.055f + 0.012f * j, y - 0.07f, "star", 10, 10));
            list.UnlockedChallenger[i] = u;
            list.LockedChallenger[i] = new ChallengeListScreenGUIItemsManager.LockedChallengerComponenet
            {
                _gLockedImageObj = Hidden(Image(l, "Locked" + n, x, y + 0.03f, "lock", 64, 64)),
            };
        }
        Prefab(l);
        GameObject sub = SubManager("ChallengeSubScreenManager", "subscreen1", "", l);

        ChallengeScreenGUIItemManager m;
        GameObject s = Screen("ChallengeScreen", out m);
        Text(s, "Title", 0.5f, 0.93f, "Challenges");
        Button(s, "BackButton", 0.1f, 0.92f);
        Button(s, "ChangePaddleButton", 0.88f, 0.92f);
        m._SubscreenManagerPrefab = sub;
        return Prefab(s);
    }

    static GameObject ShopScreen(GameObject scrollCamera)
    {
        // Paddle tab.
        ShopPlayerScrollGUIItemManager pm;
        GameObject p = Screen("ShopPlayerOptionScreen", out pm);
        pm._scrollCameraPrefab = scrollCamera;
        pm.BuyButtonText = new GUIItemText[Paddles.Length];
        pm.requiredCoinText = new GUIItemText[Paddles.Length];
        for (int i = 0; i < Paddles.Length; i++)
        {
            int n = i + 1;
            // Paddles spread from x 0.12 (i=0) to 0.88 (i=5) in steps of 0.152.
            float x = 0.12f + 0.152f * i;
            Text(p, "PaddleName" + n, x, 0.66f, Paddles[i].name);
            Button(p, "PaddleBuyButton" + n, x, 0.52f, 120, 48);
            pm.BuyButtonText[i] = Text(p, "BuyText" + n, x, 0.44f, i == 0 ? "Using" : "Buy");
            pm.requiredCoinText[i] = Text(p, "CostText" + n, x, 0.37f, Paddles[i].cost.ToString());
        }
        Prefab(p);

        // Stadium tab.
        shopStadiumScrollGUIItemsManager st;
        GameObject t = Screen("ShopStadiumOptionsScreen", out st);
        st._scrollCameraPrefab = scrollCamera;
        Image(t, "Stadium1", 0.3f, 0.55f, "stadium1", 200, 120);
        Image(t, "Stadium2", 0.7f, 0.55f, "stadium2", 200, 120);
        st._stadium2txt = Text(t, "Stadium2Text", 0.7f, 0.4f, "5000").guiText;
        Button(t, "SelectedButtonStadium1", 0.3f, 0.32f);
        st.BuyButtonStadium2 = Button(t, "BuyButtonStadium2", 0.7f, 0.32f).gameObject;
        // Three stadium-2 buttons share the same position, and only the Buy button starts visible.
        st.SelecteButtonStadium2 = Hidden(Button(t, "SelectButtonStadium2", 0.7f, 0.32f));
        st.selectedButtonStadium2 = Hidden(Button(t, "SelectedButtonStadium2", 0.7f, 0.32f));
        Prefab(t);
        // The tab sub-manager's default is the paddle tab, so that tab is the one the sub-manager
        // names first.
        GameObject tabs = SubManager("ShopTabScreenManager", "subscreen1", "ShopPlayerOptionScreen", p, t);

        // Coins, over the shop.
        BuyMoreCoinScreenGUIItemManager cm;
        GameObject c = Screen("BuyMoreCoinsScreen", out cm);
        Image(c, "CoinsPanel", 0.5f, 0.5f, "coins_panel", 700, 500);
        string[] packs = { "2000", "5000", "12000", "25000", "60000", "75000" };
        for (int i = 0; i < packs.Length; i++)
            Button(c, "BuyButton" + packs[i] + "Coin", 0.3f + 0.4f * (i % 2), 0.7f - 0.17f * (i / 2), 220, 56);
        cm.removeadsText = Text(c, "RemoveAdsText", 0.5f, 0.2f, "Any purchase removes ads").gameObject;
        cm._closeButton = Button(c, "BackButtonBuyCoin", 0.82f, 0.86f, 64, 64);
        Prefab(c);
        GameObject coins = SubManager("ShopCoinScreenManager", "subscreen2", "", c);

        ShopScreenGUIItemsManager m;
        GameObject s = Screen("ShopScreen", out m);
        Text(s, "Title", 0.5f, 0.93f, "Shop");
        Button(s, "ShopBackButton", 0.1f, 0.92f);
        Button(s, "ShopPlayerButton", 0.35f, 0.8f);
        Button(s, "ShopStadiumButton", 0.65f, 0.8f);
        m.moreCoinButton = Button(s, "shopmoreCoin", 0.88f, 0.12f).gameObject;
        GUIItemText coinText = Text(s, "CoinText", 0.65f, 0.12f, "0");
        Text(s, "CoinLabel", 0.5f, 0.12f, "Coins:");
        m._SubscreenManagerPrefab = tabs;
        m.SubScreenPrefab = coins;
        m.objectPrefabArray = new GameObject[0];
        // The shop's TextManager is flagged as shop text and holds only the coin counter.
        TextManager tm = s.AddComponent<TextManager>();
        tm.isShopScreenText = true;
        tm.text = new[] { coinText.gameObject };
        return Prefab(s);
    }

    static GameObject SettingScreen()
    {
        GameObject s = Screen<SettingsScreenGUIItemsManager>("SettingScreen");
        Text(s, "Title", 0.5f, 0.9f, "Settings");
        Button(s, "BackButton", 0.1f, 0.92f);
        Text(s, "MusicLabel", 0.3f, 0.6f, "Music");
        // Each option has a pair of buttons whose names end in _1 and _0.
        Button(s, "Sound_1", 0.5f, 0.6f, 120, 48);
        Button(s, "Sound_0", 0.7f, 0.6f, 120, 48);
        Text(s, "SfxLabel", 0.3f, 0.4f, "Effects");
        Button(s, "Sfx_1", 0.5f, 0.4f, 120, 48);
        Button(s, "Sfx_0", 0.7f, 0.4f, 120, 48);
        return Prefab(s);
    }

    static GameObject AvatarSelectionScreen()
    {
        GameObject s = Screen<AvatarSelectionScreenGUIItemsManager>("AvatarSelectionScreen");
        Text(s, "Title", 0.5f, 0.9f, "Choose your player");
        Button(s, "BackButton", 0.1f, 0.92f);
        for (int i = 0; i < AvatarNames.Length; i++)
            Button(s, "Avatar" + (i + 1), 0.2f + 0.2f * i, 0.5f, 140, 140).guiTexture.texture = Tex(AvatarNames[i]);
        return Prefab(s);
    }

    static GameObject PlayerVsAIScreen()
    {
        PlayerVsAIScreenGUIItemsManager m;
        GameObject s = Screen("PlayerVsAIScreen", out m);
        // Each frame and its picture share one position; both pictures start as "avatar_blank" for
        // the code to replace.
        m.playerPic = Image(s, "PlayerFrame", 0.25f, 0.5f, "frame", 220, 220).gameObject;
        m.aiPic = Image(s, "AIFrame", 0.75f, 0.5f, "frame", 220, 220).gameObject;
        m.PlayerImage = Image(s, "PlayerImage", 0.25f, 0.5f, "avatar_blank", 180, 180);
        m.AiImage = Image(s, "AIImage", 0.75f, 0.5f, "avatar_blank", 180, 180);
        Text(s, "VsText", 0.5f, 0.5f, "VS");
        return Prefab(s);
    }

    /// <summary>The match screen; the "Aids" one also has a banner slot at the bottom.</summary>
    static GameObject GameAreaScreen(string name, bool ads)
    {
        GameAreaGUIItemManager m;
        GameObject s = Screen(name, out m);
        m.PlayerImage = Image(s, "PlayerImage", 0.06f, 0.92f, "avatar_blank", 64, 64);
        GUIItemText playerSet = Text(s, "PlayerSets", 0.13f, 0.94f, "0");
        GUIItemText playerScore = Text(s, "PlayerPoints", 0.2f, 0.94f, "0");
        m.AiImage = Image(s, "AIImage", 0.94f, 0.92f, "avatar_blank", 64, 64);
        GUIItemText aiSet = Text(s, "AISets", 0.87f, 0.94f, "0");
        GUIItemText aiScore = Text(s, "AIPoints", 0.8f, 0.94f, "0");
        Button(s, "PauseButtonGame", 0.5f, 0.93f, 64, 64);
        if (ads)
            Image(s, "AdBanner", 0.5f, 0.04f, "ad_banner", 480, 50);
        // The four score texts go to the manager as GUIText components, and to a TextManager, in
        // the order player sets, player points, AI sets, AI points.
        m.playerSet = playerSet.guiText; m.playerScore = playerScore.guiText;
        m.aiSet = aiSet.guiText; m.aiScore = aiScore.guiText;
        TextManager tm = s.AddComponent<TextManager>();
        tm.text = new[] { playerSet.gameObject, playerScore.gameObject, aiSet.gameObject, aiScore.gameObject };
        return Prefab(s);
    }

    static GameObject PauseScreen()
    {
        GameObject s = Screen<PauseScreenGamePlayGUIItemManager>("PauseScreenGamePlay");
        Text(s, "Title", 0.5f, 0.85f, "Paused");
        Button(s, "ResumeButtonGame", 0.5f, 0.65f);
        Button(s, "RestartButtonGame", 0.5f, 0.52f);
        Button(s, "ChangePaddleButton", 0.5f, 0.39f);
        Button(s, "MenuButtonGame", 0.5f, 0.26f);
        return Prefab(s);
    }

    // ---------------------------------------------------------------- pop-ups

    static GameObject ResultScreen<T>(string name, string title) where T : GUIItemsManager
    {
        GameObject s = Screen<T>(name);
        Text(s, "Title", 0.5f, 0.75f, title);
        // These restart and menu buttons have the same names as the pause screen's buttons; when
        // both screens are live, Host.Click picks the one on the screen that is not Exiting.
        Button(s, "RestartButtonGame", 0.35f, 0.4f);
        Button(s, "MenuButtonGame", 0.65f, 0.4f);
        return Prefab(s);
    }

    static GameObject MatchPointPopUp()
    {
        MatchPointGUIItemsManager m;
        GameObject s = Screen("MatchpointPopUp", out m);
        // The match point pop-up waits 1.5 before its delay ends, and the score pop-up waits 1.
        m._fDelayTime = 1.5f;
        Text(s, "Title", 0.5f, 0.6f, "Match point");
        return Prefab(s);
    }

    static GameObject TitlePopUp<T>(string name, string title) where T : GUIItemsManager
    {
        GameObject s = Screen<T>(name);
        Text(s, "Title", 0.5f, 0.6f, title);
        return Prefab(s);
    }

    static GameObject ScorePopUp()
    {
        ScorePopUpGamePlayGUIItemsManager m;
        GameObject s = Screen("scoreprefabScreenPopUp", out m);
        m._fDelayTime = 1f;
        m.scoreServer = Text(s, "ServerScore", 0.4f, 0.6f, "0");
        Text(s, "Dash", 0.5f, 0.6f, "-");
        m.scoreReciver = Text(s, "ReceiverScore", 0.6f, 0.6f, "0");
        return Prefab(s);
    }

    static GameObject AdvantagePopUp()
    {
        AdvantagepopUpGUIItemsManager m;
        GameObject s = Screen("AdvantagePopUp", out m);
        Text(s, "Title", 0.5f, 0.7f, "Advantage");
        m.AdvantageAchieverImage = Image(s, "AdvantageImage", 0.5f, 0.5f, "avatar_blank", 128, 128);
        return Prefab(s);
    }

    static GameObject SetWinnerPopUp()
    {
        SetScreenGUIItemsManager m;
        GameObject s = Screen("SetWinnerPopUp", out m);
        Text(s, "Title", 0.5f, 0.75f, "Set won by");
        m.winnerImage = Image(s, "WinnerImage", 0.5f, 0.55f, "avatar_blank", 128, 128);
        Button(s, "TapButton", 0.5f, 0.3f);
        return Prefab(s);
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Registers the root with Engine as a prefab and returns the same object, so a call can end a
    /// builder method.
    /// </summary>
    static GameObject Prefab(GameObject root)
    {
        Engine.MakePrefab(root);
        return root;
    }

    /// <summary>
    /// Used when the caller does not need the typed manager.
    /// </summary>
    static GameObject Screen<T>(string name) where T : GUIItemsManager
    {
        T m;
        return Screen(name, out m);
    }

    /// <summary>
    /// Every screen is a root object that holds its manager component; its items are added later as
    /// children.
    /// </summary>
    static GameObject Screen<T>(string name, out T manager) where T : GUIItemsManager
    {
        GameObject s = Obj(name);
        manager = s.AddComponent<T>();
        return s;
    }

    static ScreenManager Manager(GameObject go, string group, string defaultScreen, params GameObject[] screens)
    {
        ScreenManager m = go.AddComponent<ScreenManager>();
        m.groupName = group;
        m.defaultScreen = defaultScreen;
        // Every manager gets an empty userdata string, and its screen list is exactly the prefabs
        // passed in, in that order.
        m.userdata = "";
        m._screens = screens;
        return m;
    }

    static GameObject SubManager(string name, string group, string defaultScreen, params GameObject[] screens)
    {
        GameObject go = Obj(name);
        Manager(go, group, defaultScreen, screens);
        // Sub-managers are prefabs rather than scene objects; screens refer to them through their
        // prefab fields.
        return Prefab(go);
    }

    static GameObject Item(GameObject screen, string name, float x, float y)
    {
        GameObject go = Obj(name, screen);
        // z is 0 for every item.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The default button size is 170 by 48 pixels.
    /// </summary>
    static GUIItemButton Button(GameObject screen, string name, float x, float y, float w = 170, float h = 48)
    {
        GameObject go = Item(screen, name, x, y);
        GUITexture t = go.AddComponent<GUITexture>();
        // Both the shown texture and _texNormalState come from the same Tex name, so they are one
        // object; the selected state uses a different texture, with "_on" added to the name.
        t.texture = Tex("btn_" + name);
        t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
        GUIItemButton b = go.AddComponent<GUIItemButton>();
        b._texNormalState = Tex("btn_" + name);
        b._texSelectedState = Tex("btn_" + name + "_on");
        b._texHoverState = Tex("btn_" + name + "_hover");
        return b;
    }

    static GUIItemImage Image(GameObject screen, string name, float x, float y, string texture, float w, float h)
    {
        GameObject go = Item(screen, name, x, y);
        GUITexture t = go.AddComponent<GUITexture>();
        t.texture = Tex(texture);
        t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
        return go.AddComponent<GUIItemImage>();
    }

    static GUIItemText Text(GameObject screen, string name, float x, float y, string text)
    {
        GameObject go = Item(screen, name, x, y);
        GUIText t = go.AddComponent<GUIText>();
        t.text = text;
        t.fontSize = 24;
        // Every text uses font size 24.
        return go.AddComponent<GUIItemText>();
    }

    /// <summary>Starts the item switched off, for the code to switch on.</summary>
    static GameObject Hidden(Component item)
    {
        // Returns the game object, because the manager fields that receive hidden parts expect a
        // GameObject.
        item.gameObject.SetActive(false);
        return item.gameObject;
    }

    static Texture2D Tex(string name)
    {
        Texture2D t;
        // The first request for a name creates the texture, and every later request in the same
        // build returns that same object, so comparing textures by reference works.
        if (!textures.TryGetValue(name, out t))
        {
            t = new Texture2D(name);
            textures[name] = t;
        }
        return t;
    }

    static AudioClip Clip(string name)
    {
        AudioClip c;
        // Clips are cached by name in the same way as textures, so a name used twice gives one
        // clip.
        if (!clips.TryGetValue(name, out c))
        {
            c = new AudioClip(name);
            clips[name] = c;
        }
        return c;
    }
}
