// Popups, services, UI effects and Android helpers, and the rules they rest on.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game as PlayTests does. Calls into the Android activity appear in the log as lines
/// starting with the Java prefix, and opened links as "OpenURL:" lines, so assertions match those
/// texts.
/// </summary>
public class PopupAndServiceTests : GameTest
{
    /// <summary>
    /// Each logged activity call follows this prefix with the method name and its arguments in
    /// parentheses.
    /// </summary>
    const string Java = "Java: com.example.passmsg.MainActivity.";

    [Fact]
    public void MoreGamesPopupShowsExitImagesAndEscapeAsksToQuit()
    {
        Boot();
        // The More games badge shows a count from 1 to 4.
        Assert.InRange(int.Parse(Text("MoreGames/Badge")), 1, 4);
        Do("click Menu/MoreGames");
        // More games reuses the exit popup with its own headline and no Yes button. Clicking an
        // image opens that image's store link.
        Assert.Equal("More games", Text("ExitPopup/Headline"));
        Assert.False(Shown("ExitPopup/Yes"));
        Assert.Equal("Images/exit1.png", GameObject.Find("ExitPopup/Img1").GetComponent<Image>().sprite.name);
        Do("click ExitPopup/Img2", "click ExitPopup/Close");
        Assert.Contains("OpenURL: market://details?id=com.example.exittwo", Printed);
        Assert.False(Shown("ExitPopup"));
        // Escape opens the same popup as a quit question. No closes it, and Yes sets
        // Engine.QuitRequested.
        Do("key Escape");
        Assert.Equal("Do You want to Quit?", Text("ExitPopup/Headline"));
        Do("click ExitPopup/No");
        Assert.False(Shown("ExitPopup"));
        Do("key Escape", "click ExitPopup/Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RateOpensStoreMarksRatedAndHidesMenuButton()
    {
        Boot();
        Do("click Menu/Rate");
        // The popup opens with no star filled.
        Assert.True(Shown("RatePopup") && !Shown("Star1/Full"));
        // Five stars and then Rate open the store page, store "rated" as "true", and hide both the
        // popup and the menu's Rate button.
        Do("click Star5", "click RatePopup/Rate", "wait 1");
        Assert.Contains("OpenURL: market://details?id=com.example.game", Printed);
        Assert.Equal("true", PlayerPrefs.GetString("rated"));
        Assert.False(Shown("RatePopup"));
        Assert.False(Shown("Menu/Rate"));
    }

    [Fact]
    public void RateStarsBelowFourOnlyThankAndCloseStillMarksRated()
    {
        Boot();
        // Three stars fill stars 1 to 3 only and swap the Rate button for a thank-you. Raising the
        // rating to four swaps them back.
        Do("click Menu/Rate", "click Star3");
        Assert.True(Shown("Star3/Full") && !Shown("Star4/Full"));
        Assert.True(Shown("ThankYou") && !Shown("RatePopup/Rate"));
        Do("click Star4");
        Assert.True(Shown("RatePopup/Rate") && !Shown("ThankYou"));
        // Closing still stores "rated", yet the store page is never opened.
        Do("click RatePopup/Close");
        Assert.Equal("true", PlayerPrefs.GetString("rated"));
        Assert.DoesNotContain("OpenURL: market://details", Printed);
    }

    [Fact]
    public void SocialOffersOpenPagesAndPayLater()
    {
        Boot();
        Do("click Menu/Subscribe");
        Assert.Contains("OpenURL: https://www.youtube.com/user/examplechannel/feed", Printed);
        Clear();
        // The gift popup labels each button with what it pays.
        Do("click FreeGift");
        Assert.Equal("Special offer: every level and every car at 50% off!", Text("GiftPopup/Message"));
        Assert.Equal("Get 1000 Coins", Text("GiftPopup/Subscribe/Label"));
        Assert.Equal("Get 500 Coins", Text("GiftPopup/Follow/Label"));
        // Subscribing opens the page and hides its button, but nothing is paid during the 2.5 s
        // wait.
        Do("click GiftPopup/Subscribe", "wait 2.5");
        Assert.Contains("OpenURL: https://www.youtube.com/user/examplechannel/feed", Printed);
        Assert.False(Shown("GiftPopup/Subscribe"));
        Assert.Equal(0, StaticVariables.iTotalCoins);
        // Closing the popup before the bonus is paid keeps the bonus.
        Do("click GiftPopup/Close", "wait 1");
        Assert.Equal(1000, StaticVariables.iTotalCoins);
        // After a new launch, the Subscribe button stays gone and a Like button is offered
        // instead.
        Boot();
        Do("click FreeGift");
        Assert.False(Shown("GiftPopup/Subscribe"));
        Assert.True(Shown("GiftPopup/Like"));
    }

    [Fact]
    public void TaskOfferWalksItsStatesAndRewardsTheProduct()
    {
        Boot();
        // With no task key set, the popup reports that there is no task.
        Do("click Task");
        Assert.Equal("No Task to complete at this time.", Text("TaskPopup/Heading"));
        Boot();
        AndroidJavaObject.InstalledPackages.Add("com.example.other");
        // The key splits on '_' into a package name, a reward, a button label and a store search
        // keyword. The package is registered as installed first.
        Tasksetup.setMyTaskKey("com.example.other_3_Play Other_Other Game");
        Assert.Equal("Play Other", Text("Task/Label"));
        Do("click Task");
        Assert.Equal("Task to complete.", Text("TaskPopup/Heading"));
        Assert.Equal("Other Game", Text("TaskPopup/Keyword"));
        Assert.False(Shown("TaskPopup/NoTask"));
        // The first Check opens a store search for the keyword and relabels itself Confirm. The
        // second Check, with the package installed, applies reward 3: all 15 levels unlock,
        // NoAdsDone is not set, and the task then reads as completed.
        Do("click TaskPopup/Check");
        Assert.Contains("OpenURL: market://search?q=Other Game", Printed);
        Assert.Equal("Confirm", Text("TaskPopup/Check/Label"));
        Do("click TaskPopup/Check");
        Assert.Equal(15, StaticVariables.iUnlockLevels);
        Assert.NotEqual("true", PlayerPrefs.GetString("NoAdsDone"));
        Assert.False(Shown("TaskPopup/Check"));
        Do("click TaskPopup/Close", "click Task");
        Assert.Equal("Task Completed", Text("TaskPopup/Heading"));
    }

    [Fact]
    public void TaskKeyNeedsFourPartsAndBigRewardsPayCoinsOnceInstalled()
    {
        Boot();
        // A key with three fields is rejected with a message, leaves taskreward at "no", and
        // stores no game id.
        Tasksetup.setMyTaskKey("com.example.other_11_Coins");
        Assert.Contains(Java + "showUnityMsg(wrong task key..!)", Printed);
        Assert.Equal("no", PlayerPrefs.GetString("taskreward"));
        Assert.False(PlayerPrefs.HasKey("currentgameid"));
        Tasksetup.setMyTaskKey("com.example.other_11_Coins_Other Game");
        // Confirming before the package is installed only shows a message and pays nothing. After
        // installing it, the next Check pays 11 coins.
        Do("click Task", "click TaskPopup/Check", "click TaskPopup/Check");
        Assert.Contains(Java + "showUnityMsg(Complete task to get reward..!)", Printed);
        Assert.Equal(0, StaticVariables.iTotalCoins);
        AndroidJavaObject.InstalledPackages.Add("com.example.other");
        Do("click TaskPopup/Check");
        Assert.Equal(11, StaticVariables.iTotalCoins);
    }

    [Fact]
    public void PushStartsOneSignalRaisesDiscountWithoutUrlAndKeepsToken()
    {
        Boot();
        // Booting starts the push service, and its printed app id is matched exactly as it stands.
        Assert.Contains("OneSignal started: YOUR_ONESIGNAL_APP_ID_E", Printed);
        // A push without a link opens the gift popup at the next menu, once; one with a link opens nothing.
        Do("push Sale50", "click Menu/Play", "wait 2", "click TopBar/Back", "wait 2");
        Assert.Equal("Special offer: every level and every car at 50% off!", Text("GiftPopup/Message"));
        Do("click GiftPopup/Close", "push Sale https://example.com", "click Menu/Play", "wait 2", "click TopBar/Back", "wait 2");
        Assert.True(Shown("Menu/Play"));
        Assert.False(Shown("GiftPopup"));
        // The registration callback stores its token in PushTag.
        Do("send Game onRegisteredForPushNotifications tok-42");
        Assert.Equal("tok-42", PushNotificator.PushTag);
    }

    [Fact]
    public void FacebookActivatesOnStartAndResumeHandlesLoginAndShares()
    {
        Boot();
        // The app is activated on start. Pausing alone does not activate it again, but resuming
        // does.
        Assert.Contains("Facebook ActivateApp", Printed);
        Clear();
        Do("send Game OnApplicationPause true");
        Assert.DoesNotContain("Facebook ActivateApp", Printed);
        Do("send Game OnApplicationPause false", "click FBLogin", "click ShareFB");
        Assert.Contains("Facebook ActivateApp", Printed);
        Assert.Contains("Logged in FB Done", Printed);
        Assert.Contains("Facebook share: https://play.google.com/store/apps/details?id=com.example.game \"Game\"", Printed);
        // The private login handler is called through reflection with made-up results. An error
        // gives the "FB Error" message, and a cancel logs "Cancelled in FB".
        MethodInfo handle = typeof(Zenritro_QuickTools).GetMethod("HandleFBLoginResult", BindingFlags.NonPublic | BindingFlags.Instance);
        Zenritro_QuickTools tools = GameObject.Find("FBLogin").GetComponent<Zenritro_QuickTools>();
        handle.Invoke(tools, new object[] { new FbResult("denied", false) });
        handle.Invoke(tools, new object[] { new FbResult(null, true) });
        Assert.Contains(Java + "showUnityMsg(FB Error..!)", Printed);
        Assert.Contains("Cancelled in FB", Printed);
    }

    [Fact]
    public void FeedbackPopupOpensLogsAndCloses()
    {
        Boot();
        // The settings page needs its 1.5 s transition before Feedback can be clicked.
        Do("click Settings", "wait 1.5", "click Feedback");
        Assert.Equal("Feedback", Text("FeedbackPopup/Headline"));
        Assert.Equal("Tell us how to make the game better", Text("FeedbackPopup/Description"));
        GameObject.Find("FeedbackText").GetComponent<Text>().text = "More cars";
        // Send logs the typed text after a run of dots and closes the popup. Close closes it too.
        Do("click FeedbackPopup/Send");
        Assert.Contains("FeedBack................More cars", Printed);
        Assert.False(Shown("FeedbackPopup"));
        Do("click Feedback", "click FeedbackPopup/Close");
        Assert.False(Shown("FeedbackPopup"));
    }

    [Fact]
    public void PopupAdShowsSettingsImageOpensLinkAndHidesWithoutImage()
    {
        Boot();
        Assert.Equal("Images/popupad.png", GameObject.Find("PopupAd").GetComponent<Image>().sprite.name);
        Do("click PopupAd");
        Assert.Contains("OpenURL: market://details?id=com.example.popupgame", Printed);
        // With no popup ad image configured, reloading the menu hides the ad.
        GameConfigs2018.popupAdImg = null;
        SceneManager.LoadScene("MenuScene");
        Do("wait 0.1");
        Assert.False(Shown("PopupAd"));
    }

    [Fact]
    public void MenuEffectsColourPunchHoverSlideFadeAndCoinLabel()
    {
        Boot();
        Gradient gradient = GameObject.Find("Menu/Title").GetComponent<Gradient>();
        // Vertical gradient: top vertex 255, bottom 0, centre 127. Horizontal gradient: left 0,
        // right 255, centre 127.
        Assert.Equal(new byte[] { 255, 0, 127 }, Shades(gradient));
        gradient.GradientType = Gradient.Type.Horizontal;
        Assert.Equal(new byte[] { 0, 255, 127 }, Shades(gradient));

        Transform coins = GameObject.Find("TopBar/Coins").transform;
        // Clicking punches the coin label smaller: 0.2 s in its scale is between 0.9 and 0.99, and
        // by 0.7 s it is back at 1.
        Do("click TopBar/Coins", "wait 0.2");
        Assert.InRange(coins.localScale.x, 0.9f, 0.99f);
        Do("wait 0.5");
        Assert.Equal(1f, coins.localScale.x);

        GameObject logo = GameObject.Find("Logo");
        HoverEffect hover = logo.GetComponent<HoverEffect>();
        // Hovering swaps the material texture, and leaving swaps it back. The texture field's name
        // is used as it stands.
        Do("send Logo OnMouseOver");
        Assert.Same(hover.HoverTexture, logo.GetComponent<Renderer>().material.mainTexture);
        Do("send Logo OnMouseExit");
        Assert.Same(hover.NormalTexxture, logo.GetComponent<Renderer>().material.mainTexture);

        Transform title = GameObject.Find("Menu/Title").transform, play = GameObject.Find("Menu/Play").transform;
        // The title slides down from above to 145, and Play rises from −300 to 0, both within 2 s.
        // The final positions are compared to two decimal places.
        Do("send Menu StartEntry");
        Assert.InRange(title.localPosition.y, 400f, 499f);
        Assert.Equal(-300f, play.localPosition.y);
        Do("wait 2");
        Assert.Equal(145f, title.localPosition.y, 2);
        Assert.Equal(0f, play.localPosition.y, 2);

        StaticVariables.iTotalCoins = 1234;
        // Opening settings refreshes the coin label. The menu fades for about 0.7 s and is then
        // hidden. Settings fades in while its title grows from scale 0, and both reach 1 by 1.7 s.
        Do("click Settings", "wait 0.4");
        Assert.Equal("1234", Text("TopBar/Coins"));
        Assert.InRange(GameObject.Find("Menu").GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        Do("wait 0.3");
        Assert.False(Shown("Menu"));
        Assert.InRange(GameObject.Find("Settings").GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        Assert.Equal(0f, GameObject.Find("Settings/Title").transform.localScale.x);
        Do("wait 1");
        Assert.Equal(1f, GameObject.Find("Settings").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1f, GameObject.Find("Settings/Title").transform.localScale.x);
        Assert.Equal(eGameState.Settings, StaticVariables.mGameState);
    }

    [Fact]
    public void ScorePopupDriftsThenGoes()
    {
        Boot();
        // The task popup's OK and the instructions' Ok are clicked by their bare names.
        Do("send DummyLevelSelect OnButtonClick 2", "wait 2", "click OK", "click Ok");
        // Damage spawns a cloned score popup showing the damage. It drifts left and up, and is
        // gone within 2.8 s.
        Do("send UI GetTotalHitValueOfVehicle 1000", "send UI UpdateDamageMeter 50", "wait 0.3");
        GameObject popup = GameObject.Find("ScorePopup(Clone)");
        Assert.Equal("50", popup.GetComponent<Text>().text);
        Vector3 start = popup.transform.localPosition;
        Do("wait 0.5");
        Assert.True(popup.transform.localPosition.x < start.x && popup.transform.localPosition.y > start.y);
        Do("wait 2");
        Assert.False(Shown("ScorePopup(Clone)"));
    }

    [Theory]
    [InlineData(512, 0, eDEVICEQUALITY.Low)]
    [InlineData(1024, 3, eDEVICEQUALITY.Medium)]
    [InlineData(1025, 3, eDEVICEQUALITY.HighEnd)]
    public void QualityFollowsGraphicsMemory(int megabytes, int level, eDEVICEQUALITY quality)
    {
        // GRAPHICS_MEMORY sets the graphics memory in megabytes. 512 gives quality level 0 (Low),
        // 1024 gives level 3 (Medium), and 1025 gives HighEnd, also at level 3. The finally block
        // clears the variable so later tests do not inherit it.
        Environment.SetEnvironmentVariable("GRAPHICS_MEMORY", "" + megabytes);
        try
        {
            Boot();
        }
        finally
        {
            Environment.SetEnvironmentVariable("GRAPHICS_MEMORY", null);
        }
        Assert.Equal(level, QualitySettings.GetQualityLevel());
        Assert.Equal(quality, StaticVariables.mDeviceQuality);
    }

    [Fact]
    public void DummyLevelSelectLoadsTheMatchOncePerTap()
    {
        Boot();
        DummyLevelSelect select = GameObject.Find("DummyLevelSelect").GetComponent<DummyLevelSelect>();
        select.OnButtonClick(4);
        // The second tap is ignored, so level 4 is kept. LoadingScene shows within 0.03 s and the
        // match scene within 0.53 s, and level 4 has three trash cars.
        select.OnButtonClick(9);
        Do("wait 0.03");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Do("wait 0.5");
        Assert.Equal("CarCrashControl", SceneManager.GetActiveScene().name);
        Assert.Equal(4, StaticVariables.iCurrentLevel);
        Assert.Equal(3, LevelData.Instance.iTrashCarCount);
    }

    [Fact]
    public void AndroidHelpersCallJava()
    {
        Boot();
        // One of three reminder texts is scheduled 86400000 ms, or 24 hours, ahead.
        Assert.Matches(@"NewLocal\((Your cars miss you!|New crash levels are waiting!|Collect your daily bonus!), gameName, 86400000\)", Printed);
        Do("wait 3.1", "send testAdss showweb", "click EnterPromo");
        AndroidJavaObject.InstalledPackages.Add("com.example.one");
        // isGameInstalled asks the activity's isInstalled and answers from InstalledPackages.
        Assert.True(Zenritro_Utils2018.isGameInstalled("com.example.one"));
        Assert.False(Zenritro_Utils2018.isGameInstalled("com.example.two"));
        Zenritro_Utils2018.jarToast("Hello");
        // A toast flagged true is not shown.
        Zenritro_Utils2018.jarToast("Testers only", true);
        // The Java side calls these on the game's object.
        Do("send Game ApplicationSendBack", "send Game ApplicationQuit");
        Assert.Contains(Java + "hideExitWebView()", Printed);
        Assert.Contains(Java + "showExitWebView()", Printed);
        Assert.Contains(Java + "showPromoCode(Please Enter Promo Code..!, xyzzyx)", Printed);
        Assert.Contains(Java + "isInstalled(com.example.two)", Printed);
        Assert.Contains(Java + "showUnityMsg(Hello)", Printed);
        Assert.DoesNotContain("showUnityMsg(Testers only)", Printed);
        // Between them, the two callbacks move the task to the back and finish the activity.
        Assert.Contains("Java: com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(true)", Printed);
        Assert.Contains("Java: com.unity3d.player.UnityPlayer.currentActivity.finish()", Printed);
    }

    [Fact]
    public void ExitImagesSkipShortSetsFailedLoadsAndFalse()
    {
        Boot();
        ExitNewUI exit = GameConfigs2018.mee.exitAdMee;
        exit.allExitImagesAndlinks.Clear();
        // Entries are separated by ';' and fields by ','. Only the middle entry is kept: the first
        // has no link field, and the third's image fails to load. The 0.1 s waits let the loading
        // finish.
        GameConfigs2018.finalDataDictionary["exitimages"] = "2,Images/exit1.png;1,Images/exit2.png,L1;3,Images/none.png,L3";
        exit.loadAllExitImages();
        Do("wait 0.1");
        Assert.Equal("L1", Assert.Single(exit.allExitImagesAndlinks).myLink);
        exit.allExitImagesAndlinks.Clear();
        GameConfigs2018.finalDataDictionary["exitimages"] = "false";
        exit.loadAllExitImages();
        Do("wait 0.1");
        Assert.Empty(exit.allExitImagesAndlinks);
    }

    // Red of three vertices at (-100, 50), (100, -50) and (0, 0) after the gradient (white to black).
    static byte[] Shades(Gradient gradient)
    {
        // Adds three vertices, applies the gradient, and reads each red channel back in the order
        // added.
        VertexHelper helper = new VertexHelper();
        foreach (Vector3 p in new[] { new Vector3(-100, 50, 0), new Vector3(100, -50, 0), Vector3.zero })
            helper.AddVert(new UIVertex { position = p });
        gradient.ModifyMesh(helper);
        byte[] red = new byte[3];
        UIVertex v = new UIVertex();
        for (int i = 0; i < 3; i++)
        {
            helper.PopulateUIVertex(ref v, i);
            red[i] = v.color.r;
        }
        return red;
    }

    /// <summary>
    /// A minimal login result for the reflection calls: only Error and Cancelled vary, and
    /// RawResult is empty.
    /// </summary>
    class FbResult : Facebook.Unity.IResult
    {
        public FbResult(string error, bool cancelled)
        {
            Error = error;
            Cancelled = cancelled;
        }

        public string Error { get; }
        public bool Cancelled { get; }
        public string RawResult => "";
    }
}
