// Boot, menu, loading, sound, Play Games, store, prices, level-complete reward, gift and promo code, and their rules.
using System.Collections.Generic;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through boot, menu pages, the loading screen, sound settings, Play Games calls,
/// the in-app store, the level-complete reward, the gift popup and promo codes. It checks scene
/// names, shown objects, label text, captured output and unlock state. Each test boots first and
/// then scripts clicks, sends and waits through Do. Store tests turn test payment on with
/// GoogleIAB.PayForTest and read the result through Unlocked, a three-letter summary of the level,
/// car and ad flags. Inventory and Billing call the IAB manager's non-public handlers by
/// reflection, and Relock resets the flags so each purchase is judged on its own.
/// </summary>
public class StoreAndMenuTests : GameTest
{
    /// <summary>
    /// Prefix of the captured Java call that shows an on-screen message; tests append the message
    /// text to match a whole call, for example the restore message with its closing parenthesis.
    /// </summary>
    const string Toast = "Java: com.example.passmsg.MainActivity.showUnityMsg(";

    /// <summary>
    /// Turns a store slot number into the configured product id, so asserts follow whatever ids the
    /// config list holds.
    /// </summary>
    static string Id(int index)
    {
        return GameConfigs2018.mee.inappIds_All[index];
    }

    // L = all levels, C = all cars, A = ads removed; "-" where not.
    static string Unlocked =>
        (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels ? "L" : "-")
        + (StaticVariables.strUnlockedUpgrades == StaticVariables.strUnlockedUpgradesRef ? "C" : "-")
        + (PlayerPrefs.GetString(GameConfigs2018.NoAdsDone) == "true" ? "A" : "-");

    /// <summary>
    /// Puts the three flags back so Unlocked reads "---" again, which needs iTotalLevels above 1
    /// and a reference upgrades string that differs from the one written here.
    /// </summary>
    static void Relock()
    {
        StaticVariables.iUnlockLevels = 1;
        StaticVariables.strUnlockedUpgrades = "10000000000000";
        // Deleting the key makes GetString return its default rather than "true", so the ad letter
        // becomes "-".
        PlayerPrefs.DeleteKey(GameConfigs2018.NoAdsDone);
    }

    // What the billing plugin calls on the IAB manager.
    static void Billing(string handler, params object[] args)
    {
        // GetMethod finds the handler by name among non-public instance methods and Invoke runs it
        // on the shared mee instance; a wrong name gives null and the call throws, and args must
        // match the handler's parameters.
        typeof(Zenritro_IABManager).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Zenritro_IABManager.mee, args);
    }

    static void Inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // Held purchases drive restores and the sku list supplies store prices, as the restore and
        // price tests show.
        Billing("queryInventorySucceededEvent", purchases, skus);
    }

    static bool Locked(string path)
    {
        // GameObject.Find returns null for a missing or inactive path, so the path must name an
        // active object.
        return !GameObject.Find(path).GetComponent<Button>().interactable;
    }

    // Opens a menu page and waits out its entry animation.
    static void Open(string page)
    {
        // The wait is needed because clicks made during the entry animation are dropped, as
        // MenuIgnoresClicksDuringEntryAndPlayGoesThroughLoading shows.
        Do("click Menu/" + page, "wait 1.5");
    }

    static void StartMatch()
    {
        // Picks level 1 through DummyLevelSelect, then dismisses the task popup and the
        // instructions so play has begun.
        Do("send DummyLevelSelect OnButtonClick 1", "wait 1", "click TaskPopup/OK", "click Instructions/Ok");
    }

    [Fact]
    public void BootLoadsSettingsAdsBonusAndMenu()
    {
        Boot();
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("MenuUI/Menu/Play"));
        Assert.Equal("Special offer: every level and every car at 50% off!", GameConfigs2018.discountMessage);
        // The interstitial is already shown at boot, before any click.
        Assert.Contains("AdMob interstitial shown: ca-app-pub-0000000000000000/0000000000", Printed);
        Assert.True(Shown("MenuUI/DailyBonus/Day1"));
    }

    [Fact]
    public void MenuPagesOpenAndClose()
    {
        Boot();
        Open("Settings");
        Assert.True(Shown("MenuUI/Settings/Sounds"));
        Assert.False(Shown("MenuUI/Menu"));
        // Back needs the same wait as opening, so the menu has finished returning before it is
        // checked.
        Do("click Settings/Back", "wait 1.5");
        Assert.True(Shown("MenuUI/Menu/Play"));
        Assert.False(Shown("MenuUI/Settings"));
        Open("Store");
        Assert.True(Shown("MenuUI/Store/Levels"));
        Do("click Store/Back", "wait 1.5");
        Assert.True(Shown("MenuUI/Menu/Play"));
        Assert.False(Shown("MenuUI/Store"));
    }

    [Fact]
    public void MenuIgnoresClicksDuringEntryAndPlayGoesThroughLoading()
    {
        Boot();
        // Play and Back both land inside the Settings entry window, and the asserts show both were
        // dropped: the scene is still the menu and Settings is still shown.
        Do("click Menu/Settings", "click Menu/Play", "wait 0.7", "click Settings/Back", "wait 1");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("MenuUI/Settings/Back"));
        Do("click Settings/Back", "wait 1.5", "click Menu/Play");
        List<string> scenes = new List<string>();
        // Play passes through LoadingScene for at least one frame and has reached UpgradePage by
        // the fifteenth.
        for (int i = 0; i < 15; i++)
        {
            Engine.Frame();
            scenes.Add(SceneManager.GetActiveScene().name);
        }
        Assert.Contains("LoadingScene", scenes);
        Assert.Equal("UpgradePage", scenes[14]);
    }

    [Fact]
    public void LoadingGrowsDotsThenLoadsTheScene()
    {
        Boot();
        // A scene that is not built keeps the loading screen up.
        StaticVariables.str_SceneToLoad = "NotBuilt";
        SceneManager.LoadScene("LoadingScene");
        // The label is hidden at 0.5 s, reads two dots at 1.1 s and three at 1.6 s, so the dots
        // grow while the scene cannot load.
        Do("wait 0.5");
        Assert.False(Shown("LoadingUI/Label"));
        Do("wait 0.6");
        Assert.Equal("Loading..", Text("LoadingUI/Label"));
        Do("wait 0.5");
        Assert.Equal("Loading...", Text("LoadingUI/Label"));
        // With a scene that exists, the same loading screen switches within 0.1 s.
        StaticVariables.str_SceneToLoad = "UpgradePage";
        SceneManager.LoadScene("LoadingScene");
        Do("wait 0.1");
        Assert.Equal("UpgradePage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsSoundsTurnsSoundOff()
    {
        Boot();
        AudioSource music = GameObject.Find("Game/Music").GetComponent<AudioSource>();
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.True(music.isPlaying);
        Open("Settings");
        // One click sets status 0 and listener volume 0, and the button then shows its SoundOn
        // child.
        Do("click Settings/Sounds", "wait 0.2");
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Shown("Settings/Sounds/SoundOn"));
        Assert.False(Shown("Settings/Sounds/SoundOff"));
    }

    [Fact]
    public void SoundFlagPersistsAndPauseSoundsSwapsLabels()
    {
        Boot();
        Open("Settings");
        Do("click Settings/Sounds");
        // The second boot checks that the off setting survives a restart.
        Boot();
        Assert.Equal(0f, AudioListener.volume);
        StartMatch();
        Assert.Equal("GameplayMusic", GameObject.Find("Game/Music").GetComponent<AudioSource>().clip.name);
        // Pause toggles the same flag back to 1 and volume 1, and its labels show the opposite
        // children to Settings.
        Do("click Pause", "click PauseMenu/Sounds", "wait 0.3");
        Assert.Equal(1, StaticVariables.iSoundStatus);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Shown("PauseMenu/Sounds/SoundOff"));
        Assert.False(Shown("PauseMenu/Sounds/SoundOn"));
    }

    [Fact]
    public void PlayGamesSignsInAtBootAndShowsBoards()
    {
        Boot();
        // Boot signs in by itself, so both boards open without a sign-in click.
        Do("click Menu/LB", "click Menu/Ach");
        Assert.Contains("Play Games leaderboard shown: LEADERBOARD_ID_PLACEHOLDER", Printed);
        Assert.Contains("Play Games achievements shown", Printed);
        Open("Settings");
        Assert.True(Shown("SignIn/SignOutLabel"));
    }

    [Fact]
    public void SignInTogglesSpritesAndScoreNeedsSignIn()
    {
        Boot();
        Open("Settings");
        Do("click Settings/SignIn");
        Assert.True(Shown("SignIn/SignInLabel"));
        Assert.False(Shown("SignIn/SignOutLabel"));
        // Score 70 while signed out is not reported; a message carrying the value is printed
        // instead.
        ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, 70);
        Assert.DoesNotContain("Play Games score reported", Printed);
        Assert.Contains("jartoast=Google Play Not signed in Ach=70", Printed);
        Do("click Settings/SignIn");
        Assert.True(Shown("SignIn/SignOutLabel"));
        Assert.False(Shown("SignIn/SignInLabel"));
        ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, 70);
        Assert.Contains("Play Games score reported: 70 to LEADERBOARD_ID_PLACEHOLDER", Printed);
    }

    [Fact]
    public void PaidStoreLevelsUnlockAndHideTheirButtons()
    {
        Boot();
        // PayForTest(true) makes test purchases succeed; without it they unlock nothing, as the
        // unpaid test shows.
        GoogleIAB.PayForTest(true);
        Open("Store");
        Do("click Store/Levels");
        // The Levels product also sets the ad flag, so the result is L-A; its store button hides
        // and the level tool becomes non-interactable.
        Assert.Equal("L-A", Unlocked);
        Assert.False(Shown("Store/Levels"));
        Assert.True(Locked("Tools/LockLevels"));
        Assert.False(Locked("Tools/LockVehicles"));
    }

    [Fact]
    public void UnpaidPurchasesUnlockNothing()
    {
        Boot();
        Open("Store");
        Do("click Store/Vehicles", "click Store/All", "click Store/NoAds", "click Store/Levels", "click Tools/BuyDiscount");
        Assert.Equal("---", Unlocked);
        Assert.True(Shown("Store/Levels") && Shown("Store/All"));
        // Id(2) is the product priced on Store/Levels; its given key stays unset after a declined
        // purchase.
        Assert.False(PlayerPrefs.HasKey(Id(2) + "given"));
        // A later paid product unlocks only itself, not the declined one.
        GoogleIAB.PayForTest(true);
        // The ad tool grants only the ad flag.
        Do("click Tools/LockNoAds");
        Assert.Equal("--A", Unlocked);
    }

    [Fact]
    public void EachPaidProductUnlocksItsPart()
    {
        Boot();
        GoogleIAB.PayForTest(true);
        // BuyNext steps through the products; for example the fourth grants all three flags and
        // the last grants levels and cars without ads.
        string[] expected = { "--A", "-CA", "L-A", "LCA", "-CA", "LC-" };
        for (int i = 0; i < expected.Length; i++)
        {
            // Relocking before each buy makes each string show only that product's grant.
            Relock();
            Do("click Tools/BuyNext");
            Assert.Equal(expected[i], Unlocked);
        }
    }

    [Fact]
    public void HeldOneTimePurchaseIsRestoredOnceAndLocked()
    {
        Boot();
        List<GooglePurchase> held = new List<GooglePurchase> { new GooglePurchase(null) { productId = Id(2) } };
        Inventory(held, new List<GoogleSkuInfo>());
        Assert.Contains(Toast + "Purchase restored..!)", Printed);
        Assert.Equal("L-A", Unlocked);
        Assert.True(Locked("Tools/LockLevels"));
        // After a reboot and Relock the same held purchase is not restored and grants nothing, yet
        // the level lock stays non-interactable.
        Boot();
        Relock();
        // Without clearing, the first restore message would still be in Printed and the
        // DoesNotContain check would fail.
        Clear();
        Inventory(held, new List<GoogleSkuInfo>());
        Assert.DoesNotContain("Purchase restored", Printed);
        Assert.Equal("---", Unlocked);
        Assert.True(Locked("Tools/LockLevels"));
    }

    [Fact]
    public void ConsumableIsConsumedThenGranted()
    {
        Boot();
        GoogleIAB.PayForTest(true);
        // The discount product is consumed before it is granted, and it leaves no given key.
        Do("click Tools/BuyDiscount");
        Assert.Contains("consumePurchaseSucceededEvent: GooglePurchase productId: " + Id(5), Printed);
        Assert.Equal("LC-", Unlocked);
        Assert.False(PlayerPrefs.HasKey(Id(5) + "given"));
        // Reported again after it was consumed: the store no longer holds it, nothing is granted.
        Relock();
        // Reporting the consumed product directly makes the consume step fail, so consumeFailed is
        // printed and nothing is granted.
        Billing("purchaseSucceededEvent", new GooglePurchase(null) { productId = Id(5) });
        Assert.Contains(Toast + "consumeFailed=", Printed);
        Assert.Equal("---", Unlocked);
    }

    [Fact]
    public void CancelledVehiclesPurchaseRetriesTheOffer()
    {
        Boot();
        Open("Store");
        // A cancel that follows the Levels offer grants nothing even with payment on.
        Do("click Store/Levels");
        GoogleIAB.PayForTest(true);
        Billing("purchaseFailedEvent", "Purchase canceled", -1005);
        Assert.Equal("---", Unlocked);
        GoogleIAB.PayForTest(false);
        // After the Vehicles offer, the same cancel leads to Id(4) being bought and consumed,
        // giving -CA.
        Do("click Store/Vehicles");
        GoogleIAB.PayForTest(true);
        Billing("purchaseFailedEvent", "Purchase canceled", -1005);
        Assert.Contains("consumePurchaseSucceededEvent: GooglePurchase productId: " + Id(4), Printed);
        Assert.Equal("-CA", Unlocked);
    }

    [Fact]
    public void StoreShowsInventoryPrices()
    {
        Boot();
        // Prices are matched by product id: Id(1) shows on Vehicles, Id(2) on Levels and the level
        // tool, and Id(3) on All.
        Inventory(new List<GooglePurchase>(), new List<GoogleSkuInfo>
        {
            new GoogleSkuInfo { productId = Id(1), price = "$1.99" },
            new GoogleSkuInfo { productId = Id(2), price = "$2.99" },
            new GoogleSkuInfo { productId = Id(3), price = "$4.99" },
        });
        Open("Store");
        Assert.Equal("$2.99", Text("Store/Levels/Price"));
        Assert.Equal("$1.99", Text("Store/Vehicles/Price"));
        Assert.Equal("$4.99", Text("Store/All/Price"));
        // The ad product is absent from the inventory, so its labels keep their defaults, which
        // differ between the store and tool pages.
        Assert.Equal("Buy", Text("Store/NoAds/Price"));
        Assert.Equal("$2.99", Text("Tools/LockLevels/Price"));
        Assert.Equal("BUY", Text("Tools/LockNoAds/Price"));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 52)]
    [InlineData(ShowResult.Skipped, 26)]
    public void LevelCompleteCreditsRewardAndSubmitsScore(ShowResult video, int coins)
    {
        Boot();
        StartMatch();
        // NextResult sets the outcome that the rewarded video reports.
        Advertisement.NextResult = video;
        // After these sends the level completes within the five-second wait, which also covers the
        // rewarded video.
        Do("send UI GetTotalHitValueOfVehicle 100", "send UI UpdateDamageMeter 51", "send UI OnHittingAI", "send UI OnHittingAI", "wait 5");
        Assert.Contains("Unity Ads shown: rewardedVideo", Printed);
        Assert.Equal("51 %", Text("LevelComplete/Damage"));
        // A finished video gives 52 coins and a skipped one 26; the stored coins, the reward label
        // and the submitted score all match.
        Assert.Equal(coins, StaticVariables.iTotalCoins);
        Assert.Equal("" + coins, Text("LevelComplete/Reward"));
        Assert.Contains("Play Games score reported: " + coins + " to", Printed);
    }

    [Fact]
    public void GiftPopupDiscountPurchaseUnlocksAll()
    {
        Boot();
        StartMatch();
        // Two AI hits complete the level, and the free gift opens a popup carrying the discount
        // message loaded at boot.
        Do("send UI OnHittingAI", "send UI OnHittingAI", "wait 5", "click LevelComplete/FreeGift");
        Assert.Equal("Special offer: every level and every car at 50% off!", Text("GiftPopup/Message"));
        GoogleIAB.PayForTest(true);
        Do("click GiftPopup/Buy");
        Assert.Equal("LC-", Unlocked);
    }

    [Fact]
    public void PromoCodeFromSettingsGrantsItsProduct()
    {
        Boot();
        Open("Settings");
        Do("click Settings/Promo");
        // The promo button asks the platform for a code; the reply comes back as an onPromoCode
        // message to the Game object.
        Assert.Contains("Java: com.example.passmsg.MainActivity.showPromoCode(Please Enter Promo Code..!, xyzzyx)", Printed);
        Do("send Game onPromoCode levels_4");
        Assert.Equal("LC-", Unlocked);
    }

    [Fact]
    public void PromoCodesGrantTheirProductAndKeepAdsOnce()
    {
        Boot();
        // An unknown code prints the invalid message and grants nothing.
        Do("send Game onPromoCode free_1");
        Assert.Contains(Toast + "Invalid promo code..!)", Printed);
        Assert.Equal("---", Unlocked);
        // The valid codes grant cars, then levels, then both, and none of them removes ads.
        Do("send Game onPromoCode happy_2");
        Assert.Equal("-C-", Unlocked);
        Assert.True(Locked("Tools/LockVehicles"));
        Relock();
        Do("send Game onPromoCode bribevia393_3");
        Assert.Equal("L--", Unlocked);
        Relock();
        Do("send Game onPromoCode levels_4");
        Assert.Equal("LC-", Unlocked);
        // Id(3), the product priced on Store/All, is marked given after the last code.
        Assert.True(PlayerPrefs.HasKey(Id(3) + "given"));
        // The promo flag covers one grant: a paid unlock afterwards removes ads.
        GoogleIAB.PayForTest(true);
        // A direct BUY after the promo grants still adds the ad flag.
        Zenritro_IABManager.mee.BUY(4);
        Assert.Equal("LCA", Unlocked);
    }
}
