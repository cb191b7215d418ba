// The host's scenes and prefabs: each holds just the objects, names, tags, components and inspector
// fields that the game's scripts look up or use. Blank placeholders: no art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes {
    /// <summary>
    /// AdPlacements gives these arrays to the LSApi of both Main and Game, so indexes 0 and 1 name
    /// the same blocks in each scene.
    /// </summary>
    public static readonly string[] VideoBlocks = { "video_revive", "video_shop" };
    public static readonly string[] PageBlocks = { "page_pause", "page_death" };
    /// <summary>
    /// No LSApi receives these; Register puts only the first two among the served blocks, leaving
    /// the third unserved.
    /// </summary>
    public static readonly string[] TestBlocks = { "YOUR_BLOCK_ID_1", "YOUR_BLOCK_ID_2", "YOUR_BLOCK_ID_3" };
    /// <summary>
    /// One pair of Font objects shared by both scenes, so MainManager and GameManager hand out the
    /// very same fonts.
    /// </summary>
    static readonly Font CnFont = new Font { name = "cnt" }, LatinFont = new Font { name = "Latin" };

    public static void Register() {
        // What the device and the servers hold: the ad blocks served (all but the third test block)
        // and a few players on the leaderboard server's board.
        LedouSDKForAndroid.ServedBlocks = new List<string>(VideoBlocks) { TestBlocks[0], TestBlocks[1] };
        // Four board entries, added unsorted: the highest, night_sky at 5100, comes second.
        TournamentHelper.Instance.AddEntry("lantern_fan", 2400);
        TournamentHelper.Instance.AddEntry("night_sky", 5100);
        TournamentHelper.Instance.AddEntry("paper_moon", 800);
        TournamentHelper.Instance.AddEntry("star_kite", 1500);

        // Each name pairs with a builder method; "Init" must match the name GameHost.Start loads,
        // and the others the names passed to later LoadScene calls.
        Engine.RegisterScene("Init", BuildInit);
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("Game", BuildGame);
        Engine.RegisterScene("LSTest", BuildLSTest);
        Engine.RegisterPrefab("Prefab/AudioManager", AudioManagerPrefab);
        Engine.RegisterPrefab("Prefab/LeDouSDK", LeDouSDK);
        // One Role prefab per RoleCoin entry, so six prices give Role_1 to Role_6; copying i into
        // id gives each lambda its own number instead of the shared loop variable, which reads 7
        // once the loop ends.
        for (int i = 1; i <= UserDataManager.RoleCoin.Length; i++) { int id = i; Engine.RegisterPrefab("Prefab/Player/Role_" + id, () => Role(id)); }
        Engine.RegisterPrefab("Prefab/CoinEffects", CoinEffect);
        // Both coin effect paths build the same object.
        Engine.RegisterPrefab("Prefab/CoinEffects5", CoinEffect);
        Engine.RegisterPrefab("Prefab/WindLeft", () => Wind("WindLeft", -1));
        Engine.RegisterPrefab("Prefab/WindRight", () => Wind("WindRight", 1));
    }

    /// <summary>
    /// Objects start Untagged unless a tag is given; a parent is attached through its transform.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged") {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true) {
        // Every UI object gets a RectTransform; built with active false, it stays invisible to
        // GameObject.Find and to Screen until something activates it.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Ui<T>(string name, GameObject parent, bool active = true) where T : Component {
        return Ui(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "") {
        Text t = Ui<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Button LabelledButton(string name, GameObject parent, string text) {
        Button b = Ui<Button>(name, parent);
        Label(name + "Text", b.gameObject, text);
        return b;
    }

    static CanvasGroup Tip(string name, GameObject parent, string text) {
        // Starts fully transparent, so FadedOut keeps the tip's text out of Screen; with null text
        // no label is made and the caller adds children, as BuildMain does for RestoreTips.
        CanvasGroup g = Ui<CanvasGroup>(name, parent);
        g.alpha = 0;
        if (text != null) Label(name + "Text", g.gameObject, text);
        return g;
    }

    // The host's stand-in for an animation clip's event: once its animator has played one of the
    // clips for Length seconds, Method is sent to the object, as the clip's event would be.
    public class ClipEvent : MonoBehaviour {
        public string[] Clips;
        public float Length;
        public string Method;
        /// <summary>
        /// Seconds played so far of a listed clip, or -1 once Method has been sent, after which
        /// Update does nothing.
        /// </summary>
        float played;

        void Update() {
            // The count is kept, not reset, while the state is outside Clips, and unscaled time
            // means a zero time scale does not hold the event back; with Length 2 and 0.5 s
            // frames, Method is sent on the fourth frame.
            if (played < 0 || Array.IndexOf(Clips, GetComponent<Animator>().state) < 0) return;
            played += Time.unscaledDeltaTime;
            if (played < Length) return;
            // Marked done before sending, so the event fires once per component even though Update
            // keeps running.
            played = -1;
            gameObject.SendMessage(Method);
        }
    }

    static void BuildInit() {
        GameObject splash = Obj("Splash");
        InitManager init = splash.AddComponent<InitManager>();
        // InitManager's anim is the splash's own Animator, the same one ClipEvent reads its state
        // from.
        init.anim = splash.AddComponent<Animator>();
        ClipEvent clip = splash.AddComponent<ClipEvent>();
        // Either splash clip counts, so LoadMainScene is sent 2 seconds into whichever of the two
        // plays.
        clip.Clips = new[] { "PlaySplash", "PlaySplash_CN" };
        clip.Length = 2f;
        clip.Method = "LoadMainScene";
    }

    static LSApi AdPlacements(GameObject go) {
        // The same placement setup serves both scenes; appKey reaches only the interstitial side,
        // through LSApi.InitSdk.
        LSApi api = go.AddComponent<LSApi>();
        api.videoBlockIds = VideoBlocks;
        api.interstitialBlockIds = PageBlocks;
        api.appKey = "app_key";
        return api;
    }

    static (GameObject start, GameObject stop) Recorder(GameObject canvas) {
        GameObject start = Ui<Button>("StartRecord", canvas).gameObject, stop = Ui<Button>("StopRecord", canvas).gameObject;
        // The PlatformCallback object sits at the scene root and holds the same two buttons
        // returned to the caller, so both refer to one pair.
        PlatformCallback callback = Obj("PlatformCallback").AddComponent<PlatformCallback>();
        callback.StartRecord = start;
        callback.StopRecord = stop;
        return (start, stop);
    }

    static void BuildMain() {
        Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
        GameObject camera = Obj("UICamera", null, "UICamera");
        // MainManager, InitSingleton and LSApi all sit on the UICamera object.
        MainManager main = camera.AddComponent<MainManager>();
        main.initSingleton = camera.AddComponent<InitSingleton>();
        main.lsapi = AdPlacements(camera);
        GameObject canvas = Ui("Canvas", null);
        main.UIAnim = Ui<Animator>("UI", canvas);
        main.txtLastScore = Label("LastScore", canvas);
        main.txtGameCount = Label("GameCount", canvas);
        main.txtMaxScore = Label("MaxScore", canvas);
        main.txtGameCoin = Label("GameCoin", canvas);
        // The coin label is tagged CoinText and also given to InitSingleton as its coin text.
        main.txtGameCoin.tag = "CoinText";
        main.initSingleton.coinText = main.txtGameCoin;
        main.txtRoleProgress = Label("RoleProgress", canvas);
        (main.StartRecord, main.StopRecord) = Recorder(canvas);

        GameObject shop = Ui("Shop", canvas);
        main.AdGetGameCoin = Ui("AdGetGameCoin", shop);
        main.txtADGameCoin = Label("ADGameCoin", main.AdGetGameCoin);
        main.lookAdButton = LabelledButton("LookAdButton", main.AdGetGameCoin, "Watch");
        // AdMax starts hidden while the watch button shows.
        main.AdMax = Ui("AdMax", shop, false);
        Label("AdMaxText", main.AdMax, "No more ads today");
        main.button_unlockAllRole = LabelledButton("UnlockAllRoles", shop, "Unlock all");
        // Built without text; its two children are the labels gathered into tipTextObj, the
        // restore tip first and the purchase-failed tip second.
        main.restoreTips = Tip("RestoreTips", canvas, null).gameObject;
        main.tipTextObj = new[] {
            Label("RestoreTip", main.restoreTips, "Restored").gameObject,
            Label("PurchaseFailTip", main.restoreTips, "Purchase failed").gameObject };

        GameObject roles = Ui("Roles", canvas);
        main.ScrollMoveCenter = Ui("RoleScroll", roles);
        // RoleCreate is added before ScrollMoveCenter, whose Awake looks RoleCreate up on this
        // same object and later reads its ItemWidth as the spacing.
        main.roleCreate = main.ScrollMoveCenter.AddComponent<RoleCreate>();
        // RoleCreate.Awake instantiates this item once per RoleCoin entry and sets each copy's
        // RoleID.
        main.roleCreate.RoleItem = Engine.Asset(RoleItem);
        main.ScrollMoveCenter.AddComponent<ScrollMoveCenter>();
        // These are the buttons ScrollMoveCenter turns on or off by the centred role's unlock
        // state: choose for an unlocked role, unlock for a locked one.
        main.bot_choose = Ui<Button>("ChooseButton", roles).gameObject;
        main.bot_unlock = Ui<Button>("UnlockButton", roles).gameObject;
        main.LackCoin = Tip("LackCoin", roles, "Not enough coins").gameObject;

        GameObject setting = Ui("Setting", canvas);
        main.ImgAudio = Ui("AudioSwitch", setting);
        main.ImgAudio.transform.localPosition = new Vector3(100, 0, 0);
        main.LanguageSetting = Ui("LanguageSetting", setting).transform;
        main.LanguageSetting.localPosition = new Vector3(0, -1136, 0);
        main.LocalizeImgHide = new[] { Ui<Image>("TitleImageCN", canvas), Ui<Image>("LogoImageCN", canvas) };
        // Title holds one Chinese and one English label as its two language groups.
        Localize title = Ui<Localize>("Title", canvas);
        title.cn = new[] { Label("TitleCN", title.gameObject, "灯笼").gameObject };
        title.en = new[] { Label("TitleEN", title.gameObject, "Lantern").gameObject };
        main.cntFont = CnFont;
        main.SkyLanternFont = LatinFont;

        RankItemCreate rank = Ui<RankItemCreate>("RankList", canvas);
        // Leaderboard rows are built from the RankRow builder.
        rank.RankItem = Engine.Asset(RankRow);

        main.StartBGLeft = Ui("StartBGLeft", canvas);
        main.StartBGLeft.transform.localPosition = new Vector3(-490, 0, 0);
        main.StartBGRight = Ui("StartBGRight", canvas);
        main.StartBGRight.transform.localPosition = new Vector3(490, 0, 0);
        // Both loading halves start hidden.
        main.loadingLeft = Ui("LoadingLeft", canvas, false);
        main.loadingRight = Ui("LoadingRight", canvas, false);
    }

    static GameObject RoleItem() {
        // Lock and Price are the two children RoleUIShow toggles; RoleID stays 0 here until
        // RoleCreate sets it on each copy.
        GameObject item = Ui("RoleItem", null);
        RoleUIShow show = item.AddComponent<RoleUIShow>();
        show.Lock = Ui<Image>("Lock", item).gameObject;
        show.txtPrice = Label("Price", item);
        return item;
    }

    static GameObject RankRow() {
        GameObject row = Ui("RankItem", null);
        RankItem item = row.AddComponent<RankItem>();
        // Three medal sprites, in Gold, Silver, Bronze order.
        item.imgRankings = new[] { new Sprite { name = "Gold" }, new Sprite { name = "Silver" }, new Sprite { name = "Bronze" } };
        item.imgRanking = Ui<Image>("Medal", row);
        item.txtRanking = Label("Rank", row);
        item.txtPlayer = Label("Player", row);
        item.txtBestScore = Label("BestScore", row);
        return row;
    }

    static GameObject AudioManagerPrefab() {
        // Two AudioSources: one on the root and one on the CoinAudio child, which becomes
        // Coin_Audio.
        GameObject go = Obj("AudioManager", null, "AudioManager");
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioManager>().Coin_Audio = Obj("CoinAudio", go).AddComponent<AudioSource>();
        return go;
    }

    static GameObject LeDouSDK() {
        // Name and tag are both LeDouSDK; BuildLSTest looks for it by that name.
        GameObject go = Obj("LeDouSDK", null, "LeDouSDK");
        go.AddComponent<LedouSDKCallBackListener>();
        go.AddComponent<LSSdkConector>();
        go.AddComponent<LSSdkConector_Page>();
        return go;
    }

    static GameObject Role(int id) {
        // The root holds the body at gravity scale 0.25 and starts at (0, -3); the Player-tagged
        // child holds PlayerManager, collider and animator and is what GameHost.Player returns, so
        // collision and trigger messages reach that child.
        GameObject role = Obj("Role_" + id);
        role.transform.position = new Vector3(0, -3, 0);
        role.AddComponent<SpriteRenderer>();
        role.AddComponent<AudioSource>();
        Rigidbody2D body = role.AddComponent<Rigidbody2D>();
        body.gravityScale = 0.25f;
        GameObject player = Obj("Player", role, "Player");
        player.AddComponent<PlayerManager>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Animator>();
        return role;
    }

    static GameObject CoinEffect() {
        GameObject go = Obj("CoinEffect");
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CoinEffects>();
        return go;
    }

    static GameObject Wind(string name, float direction) {
        // direction becomes the UV scroll speed: 2 seconds after UVScroller.tempTime was set,
        // WindRight's texture offset is (2, 0) and WindLeft's (-2, 0).
        GameObject go = Obj(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<UVScroller>().speed = new Vector2(direction, 0);
        return go;
    }

    static GameObject Thing(string name, GameObject parent, float x, float y, string tag) {
        // Each level piece gets a renderer and a collider and is placed at (x, y) relative to its
        // parent.
        GameObject go = Obj(name, parent, tag);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Collider2D>();
        return go;
    }

    static void Monster(string name, GameObject level, float x, float y, int speed) {
        // Each monster's tag is its own name, and its TriggerRegion child sits 6 units below it.
        GameObject monster = Thing(name, level, x, y, name);
        monster.AddComponent<AudioSource>();
        MoveObstacle move = monster.AddComponent<MoveObstacle>();
        move.ObstacleName = name;
        move.Speed = speed;
        move.Move = new Vector3(0, 5, 0);
        Thing("TriggerRegion", monster, 0, -6, "TriggerRegion");
    }

    static GameObject Level(int index) {
        GameObject level = Obj("Level" + index);
        // Only the plain coin moves, through CoinMove.
        Thing("Coin", level, 1, 8, "Coin").AddComponent<CoinMove>();
        Thing("BigCoin", level, -1, 14, "BigCoin");
        Thing("Tree", level, -2.5f, 22, "Tree");
        Thing("Stone", level, 2, 30, "Stone");
        // Pieces are stacked up the y axis, from the coin at 8 to the lantern at 90.
        Monster("Mouse", level, 3, 45, 4);
        Monster("Fish", level, 3, 60, 4);
        Monster("UFO", level, 3, 75, 4);
        GameObject lantern = Thing("Lantern", level, 0, 90, "Untagged");
        lantern.AddComponent<Animator>();
        lantern.AddComponent<TriggerAnim>();
        // TriggerAnim plays the lantern's animation once, after its IsTrigger is set; the region
        // for it sits 5 units below the lantern.
        Thing("TriggerRegion_Anim", lantern, 0, -5, "TriggerRegion_Anim");
        return level;
    }

    static GameObject Background(string name, float minY, float maxY) {
        GameObject bg = Obj(name);
        // minY and maxY go to BGManager; the four layer transforms are empty children handed to
        // BG_AManager.
        BGManager manager = bg.AddComponent<BGManager>();
        manager.MinY = minY;
        manager.MaxY = maxY;
        BG_AManager layers = bg.AddComponent<BG_AManager>();
        layers.Mountain1 = Obj("Mountain1", bg).transform;
        layers.Mountain2 = Obj("Mountain2", bg).transform;
        layers.Mountain3 = Obj("Mountain3", bg).transform;
        layers.Water = Obj("Water", bg).transform;
        return bg;
    }

    static void BuildGame() {
        Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
        GameObject managerObject = Obj("GameManager");
        GameManager game = managerObject.AddComponent<GameManager>();
        // The blur starts disabled.
        managerObject.AddComponent<BlurOptimized>().enabled = false;
        game.lsapi = AdPlacements(managerObject);
        game.boundary = new Boundary { xMin = -2.6f, xMax = 2.6f };
        game.Ground = Thing("Ground", null, 0, -5, "Ground").transform;
        game.LevelArray = new GameObject[9];
        // Nine level templates and four background templates; index is copied so each lambda
        // builds its own number.
        for (int i = 0; i < 9; i++) { int index = i; game.LevelArray[i] = Engine.Asset(() => Level(index)); }
        game.LevelBG = new GameObject[4];
        // Every background template gets 0 for both bounds, unlike LV_A_BG below.
        for (int i = 0; i < 4; i++) { int index = i; game.LevelBG[i] = Engine.Asset(() => Background("LevelBG" + index, 0, 0)); }
        Obj("LV_0");
        Background("LV_A_BG", 0, 144.64f);

        BoundaryManager walls = Obj("Boundary").AddComponent<BoundaryManager>();
        // Three walls 17.04 apart: y 0, 17.04 and 34.08.
        walls.Boundary01 = Obj("Wall01", walls.gameObject).transform;
        walls.Boundary02 = Obj("Wall02", walls.gameObject).transform;
        walls.Boundary02.localPosition = new Vector3(0, 17.04f, 0);
        walls.Boundary03 = Obj("Wall03", walls.gameObject).transform;
        walls.Boundary03.localPosition = new Vector3(0, 34.08f, 0);
        GameObject bird = Thing("Bird", null, -1, 6, "Untagged");
        // The bird orbits from (-1, 6) with radius 2 and speed 9.
        CircularMotion orbit = bird.AddComponent<CircularMotion>();
        orbit.Radius = 2;
        orbit.Speed = 9;
        Obj("Moon").AddComponent<PositionLock>().LockX = true;
        GameObject snow = Obj("Snow");
        snow.AddComponent<ParticleSystem>();
        snow.AddComponent<ParticaleAnimator>();

        GameObject canvas = Ui("Canvas", null);
        game.txtGameCoin = Label("GameCoin", canvas);
        game.txtGameCoin.tag = "CoinText";
        game.txtGameScore = Label("Score", canvas, "0");
        game.txtLvInfo = Label("LvInfo", canvas, "1-1");
        (game.StartRecord, game.StopRecord) = Recorder(canvas);
        // The game panel shows; the pause and death panels start hidden.
        game.Panel_Game = Ui("PanelGame", canvas);
        game.Panel_Pause = Ui("PanelPause", canvas, false);
        game.Panel_Death = Ui("PanelDeath", canvas, false);
        game.txtDeathScore = Label("DeathScore", game.Panel_Death);
        game.txtPayRevive = Label("PayRevive", game.Panel_Death);
        // The revive button is set before the death panel shows, so it stays outside it.
        game.btnRevive = LabelledButton("ReviveButton", canvas, "Revive").gameObject;
        // The free revive button lives inside the death panel.
        game.freeReviveButton = Ui<Button>("FreeReviveButton", game.Panel_Death);
        game.IsMaxScore = Ui("NewBest", game.Panel_Death, false);
        Ui<Animator>("SharePanel", game.Panel_Death);
        game.shareText = Label("ShareText", game.Panel_Death, "My lantern flew {0} high!");
        game.ObjBox = Ui("Box", game.Panel_Death);
        game.txtBoxProgress = Label("BoxProgress", game.ObjBox);
        game.ImgBoxProgress = Ui<Image>("BoxProgressBar", game.ObjBox);
        game.ImgBox = Ui<Image>("BoxImage", game.ObjBox);
        game.BoxPanel = Ui("BoxPanel", canvas, false);
        game.BoxPanelImgBox = Ui("BoxClosed", game.BoxPanel);
        game.BoxPanelImgBoxOpen = Ui("BoxOpen", game.BoxPanel, false);
        game.BoxPanelImgBoxOpenBG = Ui("BoxOpenGlow", game.BoxPanelImgBoxOpen);
        game.BoxPanelImgBoxOpen_Coin = Ui("BoxCoins", game.BoxPanelImgBoxOpen);
        game.BoxPanelBoxCoin = Label("BoxCoinText", game.BoxPanelImgBoxOpen_Coin);
        game.BoxPanelImgBoxOpen_Role = Ui("BoxRole", game.BoxPanelImgBoxOpen);

        // The shop starts hidden and moved to y -1136, the same offset as Main's LanguageSetting.
        game.Panel_Shop = Ui<RectTransform>("PanelShop", canvas, false);
        game.Panel_Shop.localPosition = new Vector3(0, -1136, 0);
        game.AdGetGameCoin = Ui("AdGetGameCoin", game.Panel_Shop.gameObject);
        game.txtADGameCoin = Label("ADGameCoin", game.AdGetGameCoin);
        game.lookAdButton = LabelledButton("LookAdButton", game.AdGetGameCoin, "Watch");
        // Unlike Main's, Game's watch button starts non-interactable.
        game.lookAdButton.interactable = false;
        game.AdMax = Ui("AdMax", game.Panel_Shop.gameObject, false);
        Label("AdMaxText", game.AdMax, "No more ads today");
        game.button_unlockAllRole = LabelledButton("UnlockAllRoles", game.Panel_Shop.gameObject, "Unlock all");

        game.obj_CountDown = new Image[3];
        for (int i = 0; i < 3; i++) {
            // Named downward: index 0 is CountDown3, 1 is CountDown2 and 2 is CountDown1, each
            // fully transparent at start.
            game.obj_CountDown[i] = Ui<Image>("CountDown" + (3 - i), canvas);
            game.obj_CountDown[i].color = new Color(1, 1, 1, 0);
        }
        game.StartBGLeft = Ui("StartBGLeft", canvas);
        game.StartBGRight = Ui("StartBGRight", canvas);
        game.mrgMan = Ui("MrpMan", canvas);
        game.mrgAd = Ui("MrpAd", canvas);
        game.cntFont = CnFont;
        game.SkyLanternFont = LatinFont;
    }

    static void BuildLSTest() {
        Obj("LSTest").AddComponent<LSTest>();
        // The SDK object is built only when no active object named LeDouSDK exists, so loading
        // LSTest while one is present adds no second copy.
        if (GameObject.Find("LeDouSDK") == null) LeDouSDK();
    }
}
