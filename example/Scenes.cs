using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs as the editor would have saved them: the objects that the scripts look
/// up by name, path, tag or layer, and the links set in their public fields. Art is missing, so
/// sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    // Colliders on this layer take taps (Physics2D.OverlapPoint with Define.Layer.Touch).
    private const int LayerTouch = 10;

    //------------------------------------------------------------------
    // Scenes

    public static void BuildTop()
    {
        Managers(true);

        var top = Make<Top>("Top", null);
        AddButton("Start", top.transform, top.OnStart);
        top.ExitMenu = ExitMenu(top.transform, top.OnDecideExit, top.OnCancelExit);
    }

    public static void BuildMenu()
    {
        Managers(true);

        // SceneMenu looks up "Canvas" for the shop; the restore alert answers to it too.
        var canvas = Make("Canvas", null);
        var canvasRect = canvas.GetComponent<RectTransform>();
        canvasRect.rect = new Rect(0, 0, Define.BASE_SCREEN_W, Define.BASE_SCREEN_H);
        Transform c = canvas.transform;

        // The floor list. Its content carries the menu itself: SceneMenu needs a MenuScroll beside
        // it, and MenuSupport and MenuMovie take SceneMenu and Share from the same object.
        var scroll = Make<CustomScrollRect>("FloorScroll", c);
        var content = Make("Content", scroll.transform);
        scroll.content = content.GetComponent<RectTransform>();
        var select = content.AddComponent<MenuStageSelect>();
        var menu = content.AddComponent<SceneMenu>();
        var movie = content.AddComponent<MenuMovie>();
        var support = content.AddComponent<MenuSupport>();
        content.AddComponent<Share>();
        // Scripts update in the order they were added: the screens that read the back key come
        // before the panels that close on it, so one press does one thing.
        var shop = canvas.AddComponent<MenuShop>();
        select.Menu = menu;
        select.CanvasRect = canvasRect;

        menu.TextLife = AddText("Life", c);
        menu.TextLifeTime = AddText("LifeTime", c);
        menu.StartButton = AddButton("Start", c, menu.OnTouchStart);
        menu.StartButton.gameObject.AddComponent<Animator>();
        AddButton("OtherApp", c, menu.OnOtherApp);
        menu.Banner = Make<AdBanner>("AdBanner", c);
        menu.Banner.Type = AdBanner.AdType.Menu;
        Make<AdHalfBannerMenu>("AdHalfBannerMenu", c);
        menu.AdSelect = Rectangle("AdSelect", c, AdRectangle.AdType.Select);

        menu.ConfirmUI = AddPanel("Confirm", c);
        menu.ConfirmUIText = AddText("ConfirmText", menu.ConfirmUI.transform);
        AddButton("ConfirmYes", menu.ConfirmUI.transform, menu.OnDecideConfirm);
        AddButton("ConfirmNo", menu.ConfirmUI.transform, menu.OnCancelConfirm);
        menu.ExitMenu = ExitMenu(c, menu.OnDecideExitMenu, menu.OnCloseExitMenu);

        // Video for full lives, opened by Start with no lives left.
        Movie(movie, c);

        // Floor skip; it shares the video's ad view.
        AddButton("Support", c, support.OnOpen);
        support.UI = AddPanel("SupportPanel", c);
        support.Ad = movie.Ad;
        support.ButtonLeft = AddButton("SupportTwitter", support.UI.transform, support.OnDecideTwitter);
        support.ButtonRight = AddButton("SupportVideo", support.UI.transform, support.OnDecideVideo);
        support.TextTime = AddText("SupportTime", support.UI.transform);
        AddButton("SupportClose", support.UI.transform, support.OnCancel);

        // Shop: only the Android button set is used.
        AddButton("Shop", c, shop.OnOpen);
        shop.UI = AddPanel("ShopPanel", c);
        shop.TextValue = AddText("ShopPrice", shop.UI.transform);
        shop.ButtonsAndroid = Make("ButtonsAndroid", shop.UI.transform);
        AddButton("buy", shop.ButtonsAndroid.transform, shop.OnBuyMaxLife);
        Make("bought", shop.ButtonsAndroid.transform);
        AddButton("Restore", shop.UI.transform, shop.OnRestoreButton);
        AddButton("ShopClose", shop.UI.transform, shop.OnClose);

        // Settings.
        Button open = AddButton("Setting", c, null);
        var setting = open.gameObject.AddComponent<Setting>();
        open.onClick.AddListener(setting.OnOpenSetting);
        setting.SettingUI = AddPanel("SettingPanel", c);
        Transform s = setting.SettingUI.transform;
        setting.SoundOn = AddButton("SoundOn", s, setting.OnTouchSound).gameObject;
        setting.SoundOff = AddButton("SoundOff", s, setting.OnTouchSound).gameObject;
        setting.PushOn = AddButton("PushOn", s, setting.OnTouchPush).gameObject;
        setting.PushOff = AddButton("PushOff", s, setting.OnTouchPush).gameObject;
        AddButton("SettingClose", s, setting.OnCloseSetting);

        Help("MenuHelp", c);

        // The stage list: StageButton sits in the content of its own scroll view.
        var list = Make<CustomScrollRect>("StageList", c);
        var listContent = Make("Content", list.transform);
        list.content = listContent.GetComponent<RectTransform>();
        list.content.rect = new Rect(0, 0, 240, 1000);
        var stages = listContent.AddComponent<StageButton>();
        AddButton("StageStart", c, stages.OnTouchStart);

        // Debug panel.
        var debug = Make<test>("Debug", c);
        Transform d = debug.transform;
        debug.TextNowTime = AddText("NowTime", d);
        AddButton("DebugLifeDown", d, debug.OnTouch);
        AddButton("DebugLifeFull", d, debug.OnTouch2);
        AddButton("DebugReleaseAll", d, debug.OnTouch3);
        AddButton("DebugReset", d, debug.OnTouch4);
        AddButton("DebugNotify", d, debug.OnTouch5);
        AddButton("DebugNotifyCancel", d, debug.OnTouch6);
        AddButton("DebugReview", d, debug.OnTouch7);
        AddButton("DebugMovieReset", d, debug.OnTouch8);
    }

    /// <summary>
    /// A floor: the same layout for every floor of SceneData.
    /// </summary>
    public static void BuildStage()
    {
        // The sound manager comes from its prefab, made by StageInit when none is kept.
        Managers(false);

        // preset: StageInit finds the Canvas beside it; the help is at
        // "preset/Canvas/Panel/first_manual".
        var preset = Make("preset", null);
        var init = Make<StageInit>("StageInit", preset.transform);
        var canvas = Make("Canvas", preset.transform);
        canvas.AddComponent<Canvas>();
        Transform c = canvas.transform;
        var panel = Make("Panel", c);
        Transform p = panel.transform;
        Make("Loading", c).SetActive(false);
        Make("ScreenShot", c).SetActive(false);
        init.Ad = Rectangle("AdLoad", c, AdRectangle.AdType.Load);

        var camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Aspect>();

        // Judgment first, so GameManager sees a clear in the frame it happens.
        var judge = Make<Judgment>("GameManager", null);
        var game = judge.gameObject.AddComponent<GameManager>();
        game.Banner = Make<AdBanner>("AdBanner", c);
        game.Banner.Type = AdBanner.AdType.Game;
        game.HalfBanner = Make<AdHalfBanner>("AdHalfBanner", c);
        game.AdClear = Rectangle("AdClear", c, AdRectangle.AdType.Clear);

        // The game's HUD, shown once the floor starts.
        AddText("StageName", p).gameObject.AddComponent<StageName>();
        var life = Make<ShowLife>("ShowLife", p);
        life.TextLife = AddText("Life", life.transform);
        life.TextLifeTime = AddText("LifeTime", life.transform);
        Make<TreasureIcon>("TreasureIcon", p);
        AddText("Fps", p).gameObject.AddComponent<Fps>();
        var platform = Make<SwitchPlatform>("SwitchPlatform", p);
        platform.AndroidObject = new[] { Make("AndroidOnly", platform.transform) };
        platform.IOSObject = new[] { Make("IOSOnly", platform.transform) };

        // Retry, with the video offer when no lives are left. It reads the back key before the
        // panels that close on it.
        Button retryButton = AddButton("Retry", p, null);
        var retry = retryButton.gameObject.AddComponent<Retry>();
        var movie = retryButton.gameObject.AddComponent<MenuMovie>();
        retryButton.onClick.AddListener(retry.OnTouchButton);
        retry.Hud = AddPanel("RetryPanel", c);
        retry.AdRetry = Rectangle("AdRetry", c, AdRectangle.AdType.Retry);
        AddButton("RetryYes", retry.Hud.transform, retry.OnDecide);
        AddButton("RetryNo", retry.Hud.transform, retry.OnCancel);
        Movie(movie, c);

        // Back to the menu.
        Button returnButton = AddButton("ReturnTop", p, null);
        var back = returnButton.gameObject.AddComponent<ReturnTop>();
        returnButton.onClick.AddListener(back.OnTouchOpen);
        back.Hud = AddPanel("ReturnPanel", c);
        back.Ad = Rectangle("AdBack", c, AdRectangle.AdType.Back);
        AddButton("ReturnYes", back.Hud.transform, back.OnTouch);
        AddButton("ReturnNo", back.Hud.transform, back.OnTouchClose);
        Help("first_manual", p);

        // Clear, failed and review.
        game.ClearUI = AddPanel("Clear", c);
        Button nextButton = AddButton("Next", game.ClearUI.transform, null);
        nextButton.onClick.AddListener(nextButton.gameObject.AddComponent<Next>().OnTouch);
        game.NextButton = nextButton.gameObject;
        AddButton("ClearMenu", game.ClearUI.transform, back.OnTouchWithClear);
        game.FailedUI = AddPanel("Failed", c);
        game.Review = Make<Review>("Review", c);
        game.Review.UI = AddPanel("ReviewPanel", game.Review.transform);
        game.Review.Comment = AddText("ReviewComment", game.Review.UI.transform);
        AddButton("ReviewOpen", game.Review.UI.transform, game.Review.OnOpenReview);
        AddButton("ReviewClose", game.Review.UI.transform, game.Review.OnClose);
        panel.SetActive(false);

        World();
    }

    /// <summary>
    /// The floor's world: a treasure on a block that a tap breaks, and one of each gimmick. The
    /// touchable colliders (layer 10) stand apart: BreakBlockTouch (0, 2), left (-7, 5),
    /// right (-5, 5), Pendulum (6, 5).
    /// </summary>
    private static void World()
    {
        var ground = Make("Ground", null);
        ground.transform.localScale = new Vector3(20, 1, 1);
        var floor = Make<Floor>("Floor", ground.transform);
        floor.tag = Define.TAG_FLOOR;
        floor.gameObject.AddComponent<MeshFilter>();
        floor.gameObject.AddComponent<MeshRenderer>();

        // The treasure counts once it comes down to Define.CLEAR_HEIGHT.
        var treasure = Place(Make("Treasure", null), 0, 3);
        treasure.tag = Define.TAG_TREASURE;
        treasure.AddComponent<Rigidbody2D>();
        var block = Place(Make<GimmickBreak>("BreakBlock", null).gameObject, 0, 2);
        Touchable("BreakBlockTouch", block.transform, 0, 0);

        // Chain: the first tap on left or right cuts one chain, the second both.
        var chain = Place(Make("Chain", null), -6, 5);
        var cut = Make<GimmickChain>("ChainCut", chain.transform);
        Touchable("left", cut.transform, -1, 0);
        Touchable("right", cut.transform, 1, 0);
        Make("chain_left", chain.transform);
        Make("chain_right", chain.transform);
        var something = Place(Make("something", chain.transform), 0, -2);
        something.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        something.AddComponent<HingeJoint2D>();

        // Pendulum: a tap on it drops the rope and frees the body's rotation.
        var pendulum = Make<GimmickPendulum>("Pendulum", null);
        Touchable(pendulum.gameObject, 6, 5);
        pendulum.DissapearObject = Place(Make("PendulumRope", null), 6, 6);
        var held = Make<GimmickFreezeRotation>("PendulumBody", null);
        Place(held.gameObject, 6, 4);
        held.Body = held.gameObject.AddComponent<Rigidbody2D>();
        pendulum.OnGimmickPendulum = new[] { held.gameObject };

        var bomb = Make<GimmickBomb>("Bomb", null);
        Place(bomb.gameObject, -3, 1).tag = Define.TAG_BOMB;
        bomb.gameObject.AddComponent<Rigidbody2D>();
        Make<SpriteRenderer>("image", bomb.transform).sprite = Resources.Load<Sprite>("Image/bomb/bomb_0");
        bomb.Explosion = Explosion<GimmickExplosionBomb>("BombExplosion");

        var fixedBomb = Place(Make<GimmickBombFixed>("BombFixed", null).gameObject, -1, 1);
        fixedBomb.tag = Define.TAG_BOMB;
        fixedBomb.AddComponent<Rigidbody2D>();

        // TNT places its explosion by local position, so both have the same parent.
        var tnt = Make<GimmickBombTNT>("TNT", null);
        Place(tnt.gameObject, 3, 1);
        tnt.Explosion = Explosion<GimmickExplosionTNT>("TNTExplosion");

        Place(Make<GimmickArrow>("Arrow", null).gameObject, -9, 1);
        var accel = Make<GimmickInvisibleAcceleration>("Accelerator", null);
        Place(accel.gameObject, 9, 1);
        accel.TargetPos = new Vector2(9, 8);

        var moving = Make<GimmickMovingBlock>("MovingBlock", null);
        Place(moving.gameObject, 0, 7).AddComponent<Rigidbody2D>();
        moving.Distance = new Vector2(2, 0);
        moving.Speed = new Vector2(1, 0);

        var mass = Make<GimmickChangeMass>("MassChanger", null);
        Place(mass.gameObject, -9, 6);
        var box = Place(Make("MassBox", null), -9, 7).AddComponent<Rigidbody2D>();
        mass.Data = new[] { new GimmickChangeMass.RigidData { Rigid = box, Mass = 5 } };

        var effect = Make<EffectTouch>("EffectParent", null);
        Place(effect.gameObject, 9, 6);
        Make("EffectChild", effect.transform);

        Place(Make<Water>("Water", null).gameObject, 12, 0);
    }

    //------------------------------------------------------------------
    // Prefabs and the objects that several scenes share

    public static GameObject MenuStageFloor()
    {
        var floor = Make<MenuStageFloor>("menu_stage_floor", null);
        floor.Button = floor.gameObject.AddComponent<Button>();
        floor.gameObject.AddComponent<LayoutElement>().preferredHeight = 240;
        var baseObj = Make("Base", floor.transform);
        floor.BaseTrans = baseObj.GetComponent<RectTransform>();
        floor.Thumbnail = Make<Image>("Thumbnail", baseObj.transform);
        floor.Text = AddText("Text", baseObj.transform);
        floor.Text.fontSize = 100;
        floor.Lock = Make("Lock", baseObj.transform);
        floor.Unlock = Make("Unlock", baseObj.transform);
        return floor.gameObject;
    }

    public static GameObject StageSelectButton()
    {
        var button = Make<Button>("stage_select_button", null);
        AddText("Text", button.transform);
        return button.gameObject;
    }

    public static GameObject TreasureIcon()
    {
        return Make<Image>("treasure_icon", null).gameObject;
    }

    /// <summary>
    /// One AudioSource for each clip on "bgm" and "se", in the order of SoundManager.Bgm (None has
    /// no clip) and SoundManager.Se.
    /// </summary>
    public static GameObject MakeSoundManager()
    {
        var sound = Make<SoundManager>("SoundManager", null);
        sound.BgmCurve = AnimationCurve.Linear(0, 0, 1, 1);
        AddSources("bgm", sound.transform, Enum.GetValues(typeof(SoundManager.Bgm)).Length - 1);
        AddSources("se", sound.transform, Enum.GetValues(typeof(SoundManager.Se)).Length);
        return sound.gameObject;
    }

    public static Sprite Blank(string name)
    {
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// The managers that each scene carries; a copy of one kept from an earlier scene removes
    /// itself. Analytics lives in one scene only.
    /// </summary>
    private static void Managers(bool withSound)
    {
        Make<FadeManager>("FadeManager", null);
        Make<SaveManager>("SaveManager", null);
        Make<LifeManager>("LifeManager", null);
        Make<VideoManager>("VideoManager", null);
        if (withSound)
        {
            MakeSoundManager();
        }
        var analytics = Make<Analytics>("Analytics", null);
        analytics.ga = analytics.gameObject.AddComponent<CGoogleAnalytics>();
    }

    private static GameObject ExitMenu(Transform parent, UnityAction yes, UnityAction no)
    {
        var exit = AddPanel("ExitMenu", parent);
        AddButton("ExitYes", exit.transform, yes);
        AddButton("ExitNo", exit.transform, no);
        return exit;
    }

    private static void Movie(MenuMovie movie, Transform parent)
    {
        movie.UI = AddPanel("MoviePanel", parent);
        movie.Ad = Rectangle("AdMovie", parent, AdRectangle.AdType.Movie);
        movie.Text = AddText("MovieText", movie.UI.transform);
        movie.YesButton = AddButton("MovieYes", movie.UI.transform, movie.OnDecide);
        AddButton("MovieNo", movie.UI.transform, movie.OnClose);
    }

    private static void Help(string name, Transform parent)
    {
        var help = Make<MenuHelp>(name, parent);
        AddButton("Help", help.transform, help.OnOpen);
        help.UI = AddPanel("HelpPanel", help.transform);
        AddButton("HelpClose", help.UI.transform, help.OnClose);
    }

    private static AdRectangle Rectangle(string name, Transform parent, AdRectangle.AdType type)
    {
        var ad = Make<AdRectangle>(name, parent);
        ad.Type = type;
        return ad;
    }

    // An explosion waits inactive until its bomb goes off.
    private static GameObject Explosion<T>(string name) where T : Component
    {
        var explosion = Make<T>(name, null).gameObject;
        explosion.tag = Define.TAG_EXPLOSION;
        explosion.AddComponent<CircleCollider2D>();
        explosion.SetActive(false);
        return explosion;
    }

    private static void AddSources(string name, Transform parent, int count)
    {
        var holder = Make(name, parent);
        for (int i = 0; i < count; i++)
        {
            holder.AddComponent<AudioSource>();
        }
    }

    //------------------------------------------------------------------
    // Building blocks

    private static GameObject Make(string name, Transform parent)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    private static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    private static GameObject Place(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static void Touchable(string name, Transform parent, float x, float y)
    {
        Touchable(Make(name, parent), x, y);
    }

    private static void Touchable(GameObject go, float x, float y)
    {
        Place(go, x, y).layer = LayerTouch;
        go.AddComponent<Collider2D>();
    }

    private static GameObject AddPanel(string name, Transform parent)
    {
        var panel = Make(name, parent);
        panel.SetActive(false);
        return panel;
    }

    private static Text AddText(string name, Transform parent)
    {
        return Make<Text>(name, parent);
    }

    private static Button AddButton(string name, Transform parent, UnityAction onClick)
    {
        var button = Make<Button>(name, parent);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
