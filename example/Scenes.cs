// Unity's part: builds in code each scene the game loads by name, with the inspector's field values, and boots the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Root objects made by Obj during one build; Activate switches them on in creation order and
    /// then empties the list.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Objects that must wake once and then be hidden; Activate deactivates them one frame later.
    /// </summary>
    static readonly List<GameObject> hideAfterAwake = new List<GameObject>();

    public static void Boot(string prefsFile = null)
    {
        Engine.Reset();
        // An explicit path wins over the PLAYERPREFS variable; with neither, PlayerPrefs.FilePath
        // is left as it was.
        string prefs = prefsFile ?? Environment.GetEnvironmentVariable("PLAYERPREFS");
        if (!string.IsNullOrEmpty(prefs))
            PlayerPrefs.FilePath = Path.GetFullPath(prefs);
        // Path.GetFullPath above resolves against the current directory, so it must run before
        // this change; otherwise a relative "prefs.txt" would point into the program's folder
        // instead of where the command was run.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        string installed = Environment.GetEnvironmentVariable("ANDROID_INSTALLED");
        // Takes a comma list, trims blanks and drops empty entries: " a, b,,c" adds a, b and c.
        if (!string.IsNullOrEmpty(installed))
            foreach (string id in installed.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                AndroidJavaObject.InstalledPackages.Add(id);
        // A missing or non-numeric value leaves graphicsMemorySize unchanged.
        if (int.TryParse(Environment.GetEnvironmentVariable("GRAPHICS_MEMORY"), out int megabytes))
            SystemInfo.graphicsMemorySize = megabytes;
        // From here on, each SceneManager.LoadScene call builds its scene through Build.
        SceneManager.Builder = Build;
        roots.Clear();
        // Game is built and activated before the first scene, so its components are awake before
        // any menu component wakes.
        Game();
        Activate();
        SceneManager.LoadScene("MenuScene");
        Engine.Frame();
    }

    /// <summary>
    /// Builds and activates the named scene's objects, or returns false and builds nothing for an
    /// unknown name. "InsaneCarCrash_2" and "CarCrashControl" both build the same match scene,
    /// which takes its level from StaticVariables.iCurrentLevel.
    /// </summary>
    public static bool Build(string sceneName)
    {
        // Starts from an empty list so that only this scene's roots get activated.
        roots.Clear();
        switch (sceneName)
        {
            case "MenuScene": Menu(); break;
            case "LoadingScene": Loading(); break;
            case "UpgradePage": Garage(); break;
            case "InsaneCarCrash_1": case "InsaneCarCrash_2": case "InsaneCarCrash_3": case "CarCrashControl": Match(); break;
            default: return false;
        }
        Activate();
        return true;
    }

    // Roots are built inactive so that Awake sees the inspector's values; popups that wake then hide go on the next frame.
    static void Activate()
    {
        // Activating a root wakes it and its active children together, and their fields are
        // already filled by then.
        foreach (GameObject root in roots)
            root.SetActive(true);
        // Each queued closure holds its own go, since the foreach variable is fresh on each pass,
        // so clearing the list below does not touch the queued hides.
        foreach (GameObject go in hideAfterAwake)
            Engine.NextFrame(() => go.SetActive(false));
        roots.Clear();
        hideAfterAwake.Clear();
    }

    // The inspector's part for private [SerializeField] fields.
    public static void Set(object component, string field, object value)
    {
        // GetField returns null for a name that doesn't exist, so a misspelt field throws
        // NullReferenceException here. A value of the wrong type makes SetValue throw
        // ArgumentException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }

    /// <summary>
    /// With no parent, the object becomes an inactive root queued for Activate, and the active flag
    /// is ignored. With a parent, it is a child whose own flag is set now, but it only wakes once
    /// its root is activated.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
            return go;
        }
        // Passing false keeps the object's local position, rotation and scale as they are under
        // the new parent.
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent, active).AddComponent<Image>();
    }

    /// <summary>
    /// A button is an Image plus a Button on one object; a null onClick adds no listener, so
    /// callers can wire one later.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Img(name, parent).gameObject;
        Button b = go.AddComponent<Button>();
        if (onClick != null)
            b.onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// Adds component T to a new button and asks onClick for the listener given that very
    /// component. A call such as s =&gt; s.SubscribeClick therefore wires the click to the new
    /// component's own method.
    /// </summary>
    static T Btn<T>(string name, GameObject parent, Func<T, UnityAction> onClick) where T : Component
    {
        GameObject go = Btn(name, parent, null);
        T c = go.AddComponent<T>();
        go.GetComponent<Button>().onClick.AddListener(onClick(c));
        return c;
    }

    /// <summary>
    /// Makes one button per name under page; each reports its own name to click, and the array
    /// keeps the given order so callers can pick buttons by index.
    /// </summary>
    static GameObject[] Buttons(GameObject page, Action<string> click, params string[] names)
    {
        GameObject[] made = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // The name must be copied into a per-pass local. The lambda would otherwise capture
            // the shared i, which equals names.Length after the loop, and every click would index
            // past the end.
            string n = names[i];
            made[i] = Btn(n, page, () => click(n));
            made[i].AddComponent<ButtonClickAnimation>();
        }
        return made;
    }

    /// <summary>
    /// Reuses an existing RectTransform; x is the only position set, and the height is always 50.
    /// </summary>
    static RectTransform Rect(GameObject go, float x, float width)
    {
        RectTransform r = go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();
        r.anchoredPosition = new Vector2(x, 0);
        r.sizeDelta = new Vector2(width, 50);
        return r;
    }

    /// <summary>
    /// Pages start inactive, and the title label becomes the single ScaleObjs entry, which Menu
    /// reads back as the title.
    /// </summary>
    static GameObject Page(string name, GameObject parent, string title)
    {
        GameObject page = Obj(name, parent, false);
        PopUpAnimationHandler anim = page.AddComponent<PopUpAnimationHandler>();
        anim.obj_CenterFade = page.AddComponent<CanvasGroup>();
        anim.ScaleObjs = new GameObject[] { Label("Title", page, title).gameObject };
        return page;
    }

    /// <summary>
    /// The lockers built in this file use indices 0 to 3 and 5, matching positions in inappIds_All
    /// set in Game.
    /// </summary>
    static InappButtonLocker Locker(string name, GameObject parent, int index, bool discount = false)
    {
        GameObject go = Btn(name, parent, null);
        InappButtonLocker l = go.AddComponent<InappButtonLocker>();
        l.zeroBasedIndex = index;
        l.isDiscount = discount;
        l.thisButton = go.GetComponent<Button>();
        l.priceText = Label("Price", go, "BUY");
        return l;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // The persistent object: settings, the Android helpers, billing, ads, services, daily bonus, quality, sounds and the exit popup.
    static void Game()
    {
        // Game is a root like any scene root, so the Activate call in Boot wakes it.
        GameObject game = Obj("Game");
        GameConfigs2018 cfg = game.AddComponent<GameConfigs2018>();
        cfg.settingsPath = Path.Combine(AppContext.BaseDirectory, "settings.txt");
        cfg.ThisGameCategory = GameConfigs2018.GameCategory.Racing;
        cfg.videoRewardCoinsToAdd = 500;
        // The six ids are read by position. Indices 0 to 3 are also the one-time-only purchases,
        // and the last one, index 5, is the id that the discount Locker and the Android handler's
        // Discount case use.
        cfg.inappIds_All = new string[] { "com.example.carcrash.noads", "com.example.carcrash.unlockvehicles", "com.example.carcrash.unlocklevels",
            "com.example.carcrash.unlockall", "com.example.carcrash.unlockvehicles.offer", "com.example.carcrash.discount" };
        // This list is copied from positions 0 to 3 above, so reordering inappIds_All changes it
        // too.
        cfg.inappIds_Buy_OneTimeOnly = new string[] { cfg.inappIds_All[0], cfg.inappIds_All[1], cfg.inappIds_All[2], cfg.inappIds_All[3] };
        game.AddComponent<DontDestroyOnLoad>();
        game.AddComponent<Zenritro_Utils2018>();
        game.AddComponent<CallBAcksVideoInapps>();
        game.AddComponent<Zenritro_IABManager>();
        game.AddComponent<MyAdsManager>();
        game.AddComponent<Zenritro_AdmobManager>();
        game.AddComponent<Zenritro_UnityAdsManager>();
        game.AddComponent<Zenritro_GPGManager>().unlockAchievementsInThisLevel = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        game.AddComponent<Zenritro_FbManager>();
        game.AddComponent<PushNotificator>().updateOneSignalIDsFromXML = false;
        game.AddComponent<DailyBonusScript>();
        game.AddComponent<QualitySettingsInGame>();
        SoundsHandler sounds = game.AddComponent<SoundsHandler>();
        // Both audio sources are private serialized fields, so they are set by reflection; each
        // one sits on its own child object.
        Set(sounds, "_BGSoundsource", Obj("Music", game).AddComponent<AudioSource>());
        Set(sounds, "_EffectsSoundssource", Obj("Effects", game).AddComponent<AudioSource>());
        sounds._BGSounds = new AudioClip[] { Clip("MenuMusic"), Clip("GameplayMusic") };
        sounds._ButtonSound = Clip("Button");
        sounds._LFSound = Clip("LevelFail");
        sounds._LCSound = Clip("LevelComplete");
        sounds._Carchange = Clip("CarChange");
        sounds._CrashSounds = new AudioClip[] { Clip("Crash1"), Clip("Crash2") };
        sounds._Hit = new AudioClip[] { Clip("Hit1"), Clip("Hit2") };
        ExitNewUI exit = Obj("ExitUI", game).AddComponent<ExitNewUI>();
        exit.needExitWebView = false;
        // Called once per orientation. Side "P" fills headLineP, btnYP, btnNP and mgCloseP plus
        // img1 and img2; side "L" fills the L fields plus img3 and img4.
        exit.portrateImg = ExitPanel(exit, "ExitPopup", "P", out exit.img1, out exit.img2);
        exit.landscape = ExitPanel(exit, "ExitPopupL", "L", out exit.img3, out exit.img4);
        // Kept on the config so that other code can reach the exit popup through
        // GameConfigs2018.mee; the Android handler's MoreGames case calls ONorOff(true) on it.
        cfg.exitAdMee = exit;
    }

    static Image ExitPanel(ExitNewUI exit, string name, string side, out Image img1, out Image img2)
    {
        GameObject panel = Obj(name, exit.gameObject, false);
        Set(exit, "headLine" + side, Label("Headline", panel, "Do You want to Quit?"));
        img1 = Btn("Img1", panel, exit.OnClickImg1).GetComponent<Image>();
        img2 = Btn("Img2", panel, exit.OnClickImg2).GetComponent<Image>();
        Set(exit, "btnY" + side, Btn("Yes", panel, exit.OnYesClick).GetComponent<Button>());
        Set(exit, "btnN" + side, Btn("No", panel, exit.OnNoClick).GetComponent<Button>());
        // ONorOff takes an optional bool, so it can't convert to a parameterless UnityAction as a
        // method group; the lambda calls it with the default.
        Set(exit, "mgClose" + side, Btn("Close", panel, () => exit.ONorOff()).GetComponent<Button>());
        // The returned Image is added to the panel object itself and is stored as portrateImg or
        // landscape.
        return panel.AddComponent<Image>();
    }

    /// <summary>
    /// Returns the Back button. The plus button sits on the coin label and sends plus to click
    /// ("Store" from the menu, "Shop" from the garage), while Free500 and FreeGift come back
    /// through the out parameters.
    /// </summary>
    static GameObject TopBar(GameObject root, Action<string> click, string plus, out GameObject plusBtn, out GameObject free, out GameObject gift)
    {
        GameObject bar = Obj("TopBar", root);
        Text coins = Label("Coins", bar, "0");
        coins.gameObject.AddComponent<ButtonClickAnimation>();
        coins.gameObject.AddComponent<UpdateCoinCount>()._CoinText = coins;
        plusBtn = Btn("Plus", coins.gameObject, () => click(plus));
        GameObject[] b = Buttons(bar, click, "Free500", "FreeGift", "Back");
        free = b[0];
        gift = b[1];
        return b[2];
    }

    /// <summary>
    /// Returns all five buttons in the order Levels, Vehicles, All, NoAds, Back; each of the first
    /// four gets a "Buy" price label wired into ShopHandler.
    /// </summary>
    static GameObject[] StorePage(GameObject store, Action<string> click)
    {
        GameObject[] b = Buttons(store, click, "Levels", "Vehicles", "All", "NoAds", "Back");
        ShopHandler shop = store.AddComponent<ShopHandler>();
        shop.txt_Levels_Buy = Label("Price", b[0], "Buy");
        shop.txt_Vehicles_Buy = Label("Price", b[1], "Buy");
        shop.txt_LevelsVehicles_Buy = Label("Price", b[2], "Buy");
        shop.txt_NoAds_Buy = Label("Price", b[3], "Buy");
        return b;
    }

    // MenuScene: the menu pages, level selection, daily bonus, the popups and the Zenritro tools a player meets there.
    static void Menu()
    {
        GameObject root = Obj("MenuUI");
        MenuHandler mh = root.AddComponent<MenuHandler>();
        // Every button made by Buttons and TopBar on this scene passes its own name to
        // MenuHandler.OnButtonClick, so the button names are the strings OnButtonClick receives.
        Action<string> click = mh.OnButtonClick;
        mh._img = Img("Fade", root);
        mh.obj_Back = TopBar(root, click, "Store", out mh.obj_PlusButton, out mh.obj_WatchEarn, out mh.obj_Gift);

        GameObject menu = mh.obj_Menu = Page("Menu", root, "Insane Car Crash");
        GameObject title = menu.GetComponent<PopUpAnimationHandler>().ScaleObjs[0];
        title.AddComponent<Gradient>();
        // b is reused for each page; here index 5 is Rate and index 6 is MoreGames.
        GameObject[] b = Buttons(menu, click, "Play", "Settings", "Store", "LB", "Ach", "Rate", "MoreGames");
        mh.btn_Rate = b[5];
        Label("Badge", b[6], "").gameObject.AddComponent<UpdateMoreGamesCount>();
        Btn<subscribeButton>("Subscribe", menu, s => s.SubscribeClick);
        // The lambda reads Tasksetup.mee at click time, because the Tasksetup object is built
        // further down.
        GameObject taskBtn = Btn("Task", menu, () => Tasksetup.mee.openPopupOfTask());
        MenuAnimationHandler slide = menu.AddComponent<MenuAnimationHandler>();
        slide.obj_Title = title;
        // Play, the first button, is the one handed over.
        slide.obj_Buttons = b[0];
        GameObject logo = Obj("Logo", menu);
        logo.AddComponent<Renderer>();
        HoverEffect hover = logo.AddComponent<HoverEffect>();
        hover.NormalTexxture = new Texture2D(2, 2);
        hover.HoverTexture = new Texture2D(2, 2);

        GameObject settings = mh.obj_Settings = Page("Settings", root, "Settings");
        b = Buttons(settings, click, "SignIn", "Sounds", "Promo", "MoreGames", "Back");
        mh.spr_SignIn = Label("SignInLabel", b[0], "Sign In").gameObject;
        // Only one label of each pair starts visible: "Sign In" and "Turn Sound Off".
        mh.spr_SignOut = Label("SignOutLabel", b[0], "Sign Out", false).gameObject;
        mh.txt_SoundOn = Label("SoundOn", b[1], "Turn Sound On", false).gameObject;
        mh.txt_SoundOff = Label("SoundOff", b[1], "Turn Sound Off").gameObject;
        // Like the task button, this reads FeedBackPopup.Instance when clicked, after the popup
        // below exists.
        Btn("Feedback", settings, () => FeedBackPopup.Instance.Open("Feedback", "Tell us how to make the game better"));

        mh.obj_Store = Page("Store", root, "Store");
        b = StorePage(mh.obj_Store, click);
        mh.btn_UnlockLevels_Store = b[0];
        mh.btn_UnlockVehicles_Store = b[1];
        mh.btn_UnlockAll = b[2];
        mh.btn_NoAds = b[3];

        GameObject levels = mh.obj_LevelSelection = Page("LevelSelection", root, "Select Level");
        GameObject scroll = Obj("Scroll", levels);
        mh._scrRect = scroll.AddComponent<ScrollRect>();
        Rect(scroll, 0, 800);
        mh._contentRect = Rect(Obj("Content", scroll), 0, 3000);
        // One button per level, StaticVariables.iTotalLevels in all, named Level1, Level2 and so
        // on, each holding its 1-based number.
        mh.obj_LEvels = new GameObject[StaticVariables.iTotalLevels];
        for (int i = 0; i < mh.obj_LEvels.Length; i++)
        {
            LevelDataUI level = Btn<LevelDataUI>("Level" + (i + 1), mh._contentRect.gameObject, l => l.OnButton);
            level.iLevelNo = i + 1;
            level.txt_LvlNo = Label("No", level.gameObject, "");
            level.LockImg = Img("Lock", level.gameObject);
            // Buttons sit 200 apart and are 180 wide inside content 3000 wide, so level 3 sits at
            // x 400.
            Rect(level.gameObject, i * 200, 180);
            mh.obj_LEvels[i] = level.gameObject;
        }
        // The scroller gets the same ScrollRect, content and level array as MenuHandler, so both
        // work on one set of objects.
        ScrollContentHandler scroller = scroll.AddComponent<ScrollContentHandler>();
        scroller._scrRect = mh._scrRect;
        scroller._contentRect = mh._contentRect;
        scroller.mg_Levelobj = mh.obj_LEvels;
        // Index 0 is the UnlockLevels button; Back is not stored.
        mh.btn_UnlockLevels_LS = Buttons(levels, click, "UnlockLevels", "Back")[0];
        // This hidden offer reports "UnlockLevels" and "Close", and the first is the same string
        // the page's own unlock button sends.
        mh.obj_LevelSelection_PopUp = Obj("LevelsOffer", root, false);
        Label("Message", mh.obj_LevelSelection_PopUp, "Unlock every level now!");
        Buttons(mh.obj_LevelSelection_PopUp, click, "UnlockLevels", "Close");

        GameObject bonus = mh.obj_DailyBonus = Page("DailyBonus", root, "Daily Bonus");
        DailyBonusUIHandler daily = bonus.AddComponent<DailyBonusUIHandler>();
        // Six rewards give six day images with labels such as "Day 4: 3000 coins"; the image
        // array's length follows the reward list.
        int[] rewards = { 500, 1000, 1500, 3000, 5000, 7500 };
        daily._TodayButton = new Image[rewards.Length];
        for (int i = 0; i < rewards.Length; i++)
        {
            daily._TodayButton[i] = Img("Day" + (i + 1), bonus);
            Label("Reward", daily._TodayButton[i].gameObject, "Day " + (i + 1) + ": " + rewards[i] + " coins");
        }
        daily._ClaimBonusTimer = Label("Timer", bonus, "");
        Btn("Claim", bonus, daily.OnClaimClick);
        Btn("Close", bonus, daily.OnCloseClick);

        // Built active so that it wakes when the menu activates, then queued to be hidden on the
        // next frame.
        GameObject ratePopup = Obj("RatePopup", root);
        RatepopupDynamic rate = ratePopup.AddComponent<RatepopupDynamic>();
        rate._Assigntext = Label("Message", ratePopup, "How do you like the game?");
        rate.Set = Obj("Stars", ratePopup);
        rate._Allstars = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            // n is copied on each pass, so star 3 calls Checkstarcount(3); each star's "Full"
            // image goes into _Allstars in order.
            int n = i + 1;
            rate._Allstars[i] = Img("Full", Btn("Star" + n, rate.Set, () => rate.Checkstarcount(n)));
        }
        rate.Ratebtn = Btn("Rate", ratePopup, rate.Rateclicked);
        rate.Thankyoubtn = Btn("ThankYou", ratePopup, rate.Closebtnclicked);
        Btn("Close", ratePopup, rate.Closebtnclicked);
        hideAfterAwake.Add(ratePopup);

        FeedBackPopup feedback = Obj("FeedbackPopup", root).AddComponent<FeedBackPopup>();
        feedback.HeadLine = Label("Headline", feedback.gameObject, "");
        feedback.Description = Label("Description", feedback.gameObject, "");
        feedback.feedBackText = Label("FeedbackText", feedback.gameObject, "");
        feedback.Buttons = new Button[] { Btn("Send", feedback.gameObject, feedback.FeedBackNow).GetComponent<Button>(), Btn("Close", feedback.gameObject, feedback.Close).GetComponent<Button>() };

        GiftPopup(root);

        WatchVideoPop watch = Obj("WatchVideoPopup", root).AddComponent<WatchVideoPop>();
        watch.descriptionTxt = Label("Description", watch.gameObject, "");
        Btn("WatchDouble", watch.gameObject, watch.WatchAndEarnDouble);
        Btn("Close", watch.gameObject, watch.CloseMe);

        // This button is itself the popupAdForEveryPage component, and clicking it calls that
        // component's gotoPopupAd.
        Btn<popupAdForEveryPage>("PopupAd", root, p => p.gotoPopupAd);

        Tasksetup task = Obj("TaskSetup", root).AddComponent<Tasksetup>();
        // The task label goes on the task button made earlier on the menu page.
        task.myText = Label("Label", taskBtn, "");
        TaskPopup(task, "P", "TaskPopup");
        TaskPopup(task, "L", "TaskPopupL");

        // A separate root whose buttons each carry the component whose method their click calls.
        GameObject tools = Obj("Tools");
        Btn<Zenritro_QuickTools>("QuickLC", tools, q => q.onClickThis).thisPageType = AdsPageType.lc;
        Btn<Zenritro_QuickTools>("FBLogin", tools, q => q.FBLogin).thisPageType = AdsPageType.none;
        Zenritro_ActionsForAllPrefabs act = Btn<Zenritro_ActionsForAllPrefabs>("GoogleSign", tools, a => a.GoogleSignInAndOut);
        act.googleSignObj = Label("Label", act.gameObject, "Sign In");
        act = Btn<Zenritro_ActionsForAllPrefabs>("MoreGamesPrefab", tools, a => a.MoreGames);
        act.mGamesLabel = Label("Badge", act.gameObject, "").gameObject;
        Btn<Zenritro_ActionsForAllPrefabs>("WatchVideo", tools, a => a.WatchVideo).thisVideoType = GTARewardType.videoRewardCoins;
        act = Btn<Zenritro_ActionsForAllPrefabs>("BuyNext", tools, a => a.BUY);
        act.buyText = Label("Label", act.gameObject, "0");
        Btn<Zenritro_ActionsForAllPrefabs>("BuyDiscount", tools, a => a.BUYDISC);
        Btn<Zenritro_ActionsForAllPrefabs>("ShareFB", tools, a => a.ShareNow);
        Btn<Zenritro_ActionsForAllPrefabs>("OpenGift", tools, a => a.GiftAction);
        Btn<Zenritro_ActionsForAllPrefabs>("EnterPromo", tools, a => a.OpenPromoCode);
        // ShowGame needs an argument, so the factory returns a new lambda that passes 0.
        Btn<Zenritro_ActionsForAllPrefabs>("PopupGame", tools, a => () => a.ShowGame(0));
        Btn<Zenritro_ActionsForAllPrefabs>("ShowAch", tools, a => a.showAch);
        Btn<Zenritro_ActionsForAllPrefabs>("ShowLB", tools, a => a.showLB);
        // Indices 0 to 3 line up with the first four inappIds_All entries, the one-time-only set.
        Locker("LockNoAds", tools, 0);
        Locker("LockVehicles", tools, 1);
        Locker("LockLevels", tools, 2);
        Locker("LockAll", tools, 3);

        Obj("DummyLevelSelect").AddComponent<DummyLevelSelect>();
        Obj("testAdss").AddComponent<testAdss>().localNotifList = new string[] { "Your cars miss you!", "New crash levels are waiting!", "Collect your daily bonus!" };
    }

    // The gift popup (DiscountPopup hides itself in Awake); NewUI sits on the scene's UI root, which stays active.
    static void GiftPopup(GameObject root)
    {
        // Built active and not queued in hideAfterAwake, because DiscountPopup hides it on waking.
        GameObject giftPopup = Obj("GiftPopup", root);
        DiscountPopup discount = giftPopup.AddComponent<DiscountPopup>();
        discount.messageText = Label("Message", giftPopup, "");
        NewUI social = root.AddComponent<NewUI>();
        // The three amounts pair by position with allTxts below: subscribe, like, follow.
        social.socialAmountsLocal = new List<int> { 1000, 500, 500 };
        discount.subscribeOffer = Btn("Subscribe", giftPopup, social.Subscribe);
        discount.likeOffer = Btn("Like", giftPopup, social.LikeGame);
        discount.followOffer = Btn("Follow", giftPopup, social.Follow);
        social.allTxts = new Text[] { Label("Label", discount.subscribeOffer, ""), Label("Label", discount.likeOffer, ""), Label("Label", discount.followOffer, "") };
        // Index 5 is the last inappIds_All entry, the discounted product.
        Locker("Buy", giftPopup, 5, true);
        // Close hides the popup object directly, without calling into DiscountPopup.
        Btn("Close", giftPopup, () => giftPopup.SetActive(false));
    }

    // Tasksetup reads the landscape check button's label even in portrait, so that button stays active outside its hidden popup.
    static void TaskPopup(Tasksetup task, string side, string name)
    {
        // Field names are built from side: "P" fills popupOfTask_P, headingTxt_P and so on, and
        // "L" fills the _L fields.
        GameObject popup = Obj(name, task.gameObject, false);
        Set(task, "popupOfTask_" + side, popup.AddComponent<Image>());
        Set(task, "headingTxt_" + side, Label("Heading", popup, ""));
        Set(task, "keywordOfTask_" + side, Label("Keyword", popup, ""));
        Set(task, "myIcon_" + side, Img("Icon", popup));
        Set(task, "noTask_" + side, Img("NoTask", popup, false));
        // For side "P" the button is "Check" inside the popup; for "L" it is "CheckL" on the
        // TaskSetup object itself.
        GameObject check = Btn("Check" + (side == "L" ? "L" : ""), side == "L" ? task.gameObject : popup, task.onDownLoadCheckClick);
        Label("Label", check, "Go to PlayStore");
        Set(task, "checkStatus_" + side, check.GetComponent<Button>());
        Btn("Close", popup, task.closePopup);
    }

    // LoadingScene: the loading label and its spinner; Loading loads StaticVariables.str_SceneToLoad.
    static void Loading()
    {
        GameObject root = Obj("LoadingUI");
        // The Loading component sits on its own root, apart from the visible UI.
        Loading loading = Obj("Loading").AddComponent<Loading>();
        GameObject bg = Img("Background", root).gameObject;
        Text label = Label("Label", root, "Loading.");
        loading.loadingTxt = label.gameObject;
        loadRotater spinner = Obj("Spinner", root).AddComponent<loadRotater>();
        spinner.bg = bg;
        spinner.loadingTxt = label;
    }

    // UpgradePage: the garage with its 14 cars, the store page and the unlock-vehicles offer.
    static void Garage()
    {
        GameObject root = Obj("GarageUI");
        UpgradeHandler uh = root.AddComponent<UpgradeHandler>();
        Action<string> click = uh.OnButtonClick;
        uh._img = Img("Fade", root);
        uh.obj_Back = TopBar(root, click, "Shop", out uh.obj_PlusButton, out uh.obj_WatchEarn, out uh.obj_Gift);
        uh._Title = Label("Title", root, "Garage").gameObject;
        uh.obj_Upgrades = Obj("Garage", root);
        // Play (index 0) and Shop (index 5) are not stored; they only report their names to
        // UpgradeHandler.
        GameObject[] b = Buttons(uh.obj_Upgrades, click, "Play", "Next", "Prev", "Buy", "Share", "Shop", "UnlockVehicles");
        uh.obj_Next = b[1];
        uh.obj_Prev = b[2];
        uh.obj_buy = b[3];
        uh.obj_share = b[4];
        uh.btn_UnlockVehicles_Upgrade = b[6];
        uh.txt_Buycoin = Label("Cost", b[3], "");
        uh.obj_Store = Page("Store", root, "Store");
        b = StorePage(uh.obj_Store, click);
        uh.btn_UnlockLevels_Store = b[0];
        uh.btn_UnlockVehicles_Store = b[1];
        uh.btn_UnlockAll = b[2];
        uh.btn_NoAds = b[3];
        uh.UpgradesPopUP = Obj("VehiclesOffer", root, false);
        Label("Message", uh.UpgradesPopUP, "Unlock every car now!");
        Buttons(uh.UpgradesPopUP, click, "UnlockVehicles", "Close");
        uh.obj_camera = Obj("Camera");
        uh.obj_camPos = new GameObject[] { Obj("CamPos", uh.obj_camera) };
        uh.obj_RotationObj = Obj("Platform");
        // One inactive car per StaticVariables.iTotalUpgrades, named Car1, Car2 and so on, all
        // under the Platform root.
        uh.obj_cars = new GameObject[StaticVariables.iTotalUpgrades];
        for (int i = 0; i < uh.obj_cars.Length; i++)
            uh.obj_cars[i] = Obj("Car" + (i + 1), uh.obj_RotationObj, false);
    }

    // The match scene (InsaneCarCrash_1/2/3, CarCrashControl): level settings by StaticVariables.iCurrentLevel, the player's car and the match UI.
    static void Match()
    {
        // Level numbers are 1-based: at 0, (n − 1) % 3 is −1 in C#, and the mode lookup throws
        // IndexOutOfRangeException.
        int n = StaticVariables.iCurrentLevel;
        LevelData level = Obj("LevelData").AddComponent<LevelData>();
        // Modes cycle by level: level 1 is CarHit, 2 is Damage, 3 is Combined and 4 is CarHit
        // again.
        level.mLvlMode = new eLEVELMODE[] { eLEVELMODE.CarHit, eLEVELMODE.Damage, eLEVELMODE.Combined }[(n - 1) % 3];
        // Integer division adds one car every three levels: levels 1 to 3 need 2 cars, and levels
        // 4 to 6 need 3.
        level.iTrashCarCount = 2 + (n - 1) / 3;
        // The required damage rises two points per level from 30%: level 1 needs 0.30 and level 6
        // needs 0.40.
        level._damageRequired = (30 + 2 * (n - 1)) / 100f;
        // Every fifth level is timed.
        level.isTimerLevel = n % 5 == 0;
        string cars = "Hit " + level.iTrashCarCount + " cars", damage = "Do " + (int)Math.Round(level._damageRequired * 100) + "% damage";
        // Level 6 is Combined with 3 cars and 0.40, which gives "Hit 3 cars and do 40% damage";
        // level 2 gives "Do 32% damage".
        level._Ins = level.mLvlMode == eLEVELMODE.CarHit ? cars : level.mLvlMode == eLEVELMODE.Damage ? damage : cars + " and " + damage.ToLower();
        GameObject car = Obj("PlayerCar");
        car.AddComponent<Rigidbody>();
        car.AddComponent<VehicleStandardInput>();

        GameObject ui = Obj("UI");
        UIHandler h = ui.AddComponent<UIHandler>();
        Action<string> click = h.OnButtonClick;
        h._img = Img("Fade", ui);
        h.obj_GameUI = Obj("GameUI", ui);
        Buttons(h.obj_GameUI, click, "Pause");
        h.obj_HUD = Obj("HUD", ui);
        h._DamageMeter = Img("DamageMeter", h.obj_HUD);
        h._TargetMeterParent = Rect(Obj("TargetMeter", h.obj_HUD), 0, 200);
        h._TargetMeterBar = Rect(Obj("Bar", h._TargetMeterParent.gameObject), 0, 200);
        // The marker is 10 wide and starts at x −100, half the meter's 200 width from zero.
        h._TargetMeter = Rect(Obj("Marker", h._TargetMeterParent.gameObject), -100, 10);
        h._carHitParent = Obj("CarHits", h.obj_HUD);
        h.txt_CarHitTarget = Label("Count", h._carHitParent, "");
        h.obj_Timer = Label("Timer", h.obj_HUD, "Timer", false).gameObject;
        h.obj_TaskPopUp = Page("TaskPopup", ui, "Your Task");
        h._TaskDes = Label("Description", h.obj_TaskPopUp, "");
        h.Img_Task = Img("Icon", h.obj_TaskPopUp);
        Buttons(h.obj_TaskPopUp, click, "OK");
        h.obj_Instructions = Obj("Instructions", ui, false);
        Label("Text", h.obj_Instructions, "Drive into the traffic and crash as hard as you can!");
        Buttons(h.obj_Instructions, click, "Ok");
        h.obj_Pause = Obj("PauseMenu", ui, false);
        GameObject[] b = Buttons(h.obj_Pause, click, "Resume", "Retry", "Sounds", "Home", "MoreGames");
        h.txt_SoundOn = Label("SoundOn", b[2], "Turn Sound On", false).gameObject;
        h.txt_SoundOff = Label("SoundOff", b[2], "Turn Sound Off").gameObject;
        h.obj_LevelComplete = Page("LevelComplete", ui, "Level Complete");
        h._damageVal = Label("Damage", h.obj_LevelComplete, "");
        h._RewardVal = Label("Reward", h.obj_LevelComplete, "");
        Buttons(h.obj_LevelComplete, click, "Retry", "Next", "Home", "MoreGames", "Share", "Free500", "FreeGift", "UnlockCars");
        h.obj_DoubleReward = Page("DoubleReward", ui, "Double Reward");
        h._RewardVal_Double = Label("Reward", h.obj_DoubleReward, "");
        // CloseDoubleRewards is a coroutine, so it is started on the UIHandler rather than called.
        Btn("Close", h.obj_DoubleReward, () => h.StartCoroutine(h.CloseDoubleRewards()));
        h.obj_LevelFail = Page("LevelFail", ui, "Level Failed");
        h._damageVal_LF = Label("Damage", h.obj_LevelFail, "");
        h._RewardVal_LF = Label("Reward", h.obj_LevelFail, "");
        Buttons(h.obj_LevelFail, click, "Retry", "Home", "Free500", "FreeGift", "MoreGames", "UnlockLevels");
        h.obj_Scoreanimation = Obj("ScorePopup", ui, false);
        Rect(h.obj_Scoreanimation, 0, 100);
        h.obj_Scoreanimation.AddComponent<Text>();
        h.obj_Scoreanimation.AddComponent<MoveAndDestroy>();
        // The same gift popup as on the menu, built under the match UI root.
        GiftPopup(ui);
    }
}
