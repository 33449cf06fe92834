// Daily bonus, free coins video, page ads, level selection, garage and match, and the rules they rest on.
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots the game afresh through GameTest and drives it with the same click, wait, send
/// and key lines a player script uses, then reads the outcome from statics, PlayerPrefs, the active
/// scene, on-screen texts and the printed log.
/// </summary>
public class PlayTests : GameTest
{
    static int Coins => StaticVariables.iTotalCoins;

    /// <summary>
    /// Either ad network's page ad counts. The log keeps growing across steps, so tests call
    /// Clear() before the step whose ad they want to check.
    /// </summary>
    bool AdShown => Printed.Contains("Unity Ads shown: video") || Printed.Contains("AdMob interstitial shown");

    static void ToGarage()
    {
        Do("click Menu/Play", "wait 1");
    }

    /// <summary>
    /// The menu's Play leads to the garage, and the garage's Play leads to level selection. The
    /// waits cover each page's transition, and shorter waits leave the next page not yet there to
    /// click.
    /// </summary>
    static void ToLevels()
    {
        ToGarage();
        Do("click Garage/Play", "wait 1.5");
    }

    static RectTransform Content => GameObject.Find("Scroll/Content").GetComponent<RectTransform>();

    /// <summary>
    /// Reads the lock Image's enabled flag rather than using Shown. The Lock object must therefore
    /// exist for every level, or Find returns null and the call throws.
    /// </summary>
    static bool Locked(int level)
    {
        return GameObject.Find("Level" + level + "/Lock").GetComponent<Image>().enabled;
    }

    // The stored daily bonus as a launch on an earlier day left it, then a new launch.
    void BootAfter(int daysAgo, int day, int claimed)
    {
        // The first Boot sets up this test's PlayerPrefs file so the values written below land in
        // it. The second Boot is the launch under test and reads them back.
        Boot();
        PlayerPrefs.SetString("CheckDailyBonus", DateTime.Today.AddDays(-daysAgo).ToString());
        PlayerPrefs.SetInt(DailyBonusScript._dailyBonusDaysCount, day);
        DailyBonusScript.i_DailyBonusClaimedState = claimed;
        Boot();
    }

    // A match of the given level and mode, past the task popup and instructions; the cars' total hit value is 1000.
    UIHandler Match(int level, int unlocked, eLEVELMODE mode)
    {
        Boot();
        StaticVariables.iUnlockLevels = unlocked;
        StaticVariables.iCurrentLevel = level;
        SceneManager.LoadScene("InsaneCarCrash_1");
        Do("wait 1");
        // The mode is overridden after the scene has loaded its level data, so one level can be
        // played in every mode.
        LevelData.Instance.mLvlMode = mode;
        Do("click TaskPopup/OK", "wait 0.1", "click Instructions/Ok", "wait 0.1");
        // With 1000 as the total, damage reads in tenths of a percent: 300 is 30 %, 500 is 50 %.
        UIHandler.Instance.GetTotalHitValueOfVehicle(1000);
        return UIHandler.Instance;
    }

    static void Crash(UIHandler ui, int damage, int hits)
    {
        ui.UpdateDamageMeter(damage);
        for (int i = 0; i < hits; i++)
            ui.OnHittingAI();
        // Five seconds is long enough for the result page, which MatchIsWonByHitsAndDamage shows
        // appearing between 3.5 and 4.5 s after the last hit.
        Do("wait 5");
    }

    [Fact]
    public void DailyBonusClaimPaysTheDaysCoins()
    {
        Boot();
        Assert.True(Shown("DailyBonus/Day1"));
        Assert.StartsWith("Bonus Ends in\n", Text("DailyBonus/Timer"));
        // Day 1's claim pays 500 coins from 0 and marks the claim, which also closes the popup.
        Do("click DailyBonus/Claim", "wait 1");
        Assert.Equal(500, Coins);
        Assert.Equal(1, DailyBonusScript.i_DailyBonusClaimedState);
        Assert.False(Shown("DailyBonus"));
    }

    [Fact]
    public void FreeCoinsVideoPaysAndOffersADoubleVideo()
    {
        Boot();
        // A finished rewarded video pays 500 coins. The follow-up video then adds 1000 more, for
        // 1500 in total.
        Do("click TopBar/Free500");
        Assert.Contains("Unity Ads shown: rewardedVideo", Printed);
        Assert.Equal(500, Coins);
        Assert.Equal("500 coins added successfully..\nwatch one more video to get 1000 coins", Text("WatchVideoPopup/Description"));
        Do("click WatchVideoPopup/WatchDouble");
        Assert.Equal(1500, Coins);
        Assert.False(Shown("WatchVideoPopup"));
        // The "rewarded" placement pays as "rewardedVideo" does.
        GameConfigs2018.currentRewardDetrails = GTARewardType.videoRewardCoins;
        // ShowUnityRewardedAd returns true when it shows. The coins are checked only after a short
        // wait: 1500 + 500 = 2000.
        Assert.True(Zenritro_UnityAdsManager.ShowUnityRewardedAd("rewarded"));
        Do("wait 0.1");
        Assert.Equal(2000, Coins);
    }

    [Fact]
    public void EachPageShowsItsAdUntilNoAds()
    {
        Boot();
        // The menu page uses the AdMob interstitial and level selection uses the Unity video. Once
        // NoAdsDone is "true", the in-game page still asks for its rotation ad, but nothing is
        // shown.
        Assert.Contains("showRotationAds_Start=menu", Printed);
        Assert.Contains("AdMob interstitial shown", Printed);
        Clear();
        ToLevels();
        Assert.Contains("showRotationAds_Start=upgradeOrLevelSelection", Printed);
        Assert.Contains("Unity Ads shown: video", Printed);
        PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
        Clear();
        Do("click Level1", "wait 1");
        Assert.Contains("showRotationAds_Start=ingame", Printed);
        Assert.False(AdShown);
    }

    [Fact]
    public void LevelSelectionScrollsUnlocksAndStartsALevel()
    {
        Boot();
        // Unlocks are set before the page opens, because the page reads them when it is built.
        StaticVariables.iUnlockLevels = 6;
        ToLevels();
        Assert.False(Locked(6));
        Assert.True(Locked(7));
        // Scrolled so that level 3 (index 6 - 4) is at the left edge; levels sit 200 apart.
        Assert.Equal(-400f, Content.anchoredPosition.x);
        // Set_ScrollOnPosition moves the content to −1000, which is five slots of 200.
        ScrollContentHandler._instance.Set_ScrollOnPosition();
        Assert.Equal(-1000f, Content.anchoredPosition.x);
        // PayForTest(true) makes the next purchase succeed. Clicking the locked level 7 then
        // unlocks every level.
        GoogleIAB.PayForTest(true);
        Do("click Level7");
        Assert.Equal(StaticVariables.iTotalLevels, StaticVariables.iUnlockLevels);
        Assert.False(Locked(15));
        // With 15 levels the content goes to (15 − 4) × 200 = −2200, the same rule as the −400
        // above.
        Assert.Equal(-2200f, Content.anchoredPosition.x);
        Do("click Level6", "wait 1");
        Assert.StartsWith("InsaneCarCrash_", SceneManager.GetActiveScene().name);
        Assert.Equal(6, StaticVariables.iCurrentLevel);
    }

    [Fact]
    public void GarageShareUnlocksTheSecondCarAndPlays()
    {
        Boot();
        ToGarage();
        Assert.True(Shown("Car1"));
        // Each car switch is animated, hence the 1.2 s waits. The unlock string has one digit per
        // car, and sharing sets the second digit.
        Do("click Garage/Next", "wait 1.2");
        Assert.True(Shown("Car2"));
        Do("click Garage/Share", "wait 1.2");
        Assert.Equal("11000000000000", StaticVariables.strUnlockedUpgrades);
        Assert.False(Shown("Garage/Share"));
        // Play carries the selected car into level selection as iCurrentUpgrades.
        Do("click Garage/Play", "wait 1.5");
        Assert.True(Shown("LevelSelection"));
        Assert.Equal(2, StaticVariables.iCurrentUpgrades);
    }

    [Fact]
    public void MatchIsWonByHitsAndDamage()
    {
        Boot();
        ToLevels();
        Do("click Level1", "wait 1.5");
        Assert.Equal("Hit 2 cars", Text("TaskPopup/Description"));
        Do("click TaskPopup/OK", "wait 0.1", "click Instructions/Ok", "wait 0.1");
        UIHandler ui = UIHandler.Instance;
        ui.GetTotalHitValueOfVehicle(1000);
        // 500 of the 1000 total gives the "50 %" shown later. Two hits complete level 1's "Hit 2
        // cars" task.
        ui.UpdateDamageMeter(500);
        ui.OnHittingAI();
        Assert.Equal("1/2", Text("CarHits/Count"));
        ui.OnHittingAI();
        // The result page is still absent 3.5 s after the last hit and present 1 s later.
        Do("wait 3.5");
        Assert.False(Shown("LevelComplete"));
        Do("wait 1");
        Assert.True(Shown("LevelComplete"));
        Assert.Equal("50 %", Text("LevelComplete/Damage"));
        // Winning level 1 while only level 1 was unlocked raises the unlocks to 2.
        Assert.Equal(2, StaticVariables.iUnlockLevels);
        // Closing the double-reward page gives the level-complete page its buttons back.
        Do("send UI ShowDoubleReward", "wait 1", "click DoubleReward/Close", "click LevelComplete/Next", "wait 1");
        Assert.Equal("UpgradePage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TargetMeterMarksTheLevelsDamage()
    {
        // Level 2 is a Damage level of 32 %: along a 200-wide bar centred at 0 that is -36.
        Boot();
        // Sending OnButtonClick 2 to DummyLevelSelect starts level 2 without going through the
        // menus.
        Do("send DummyLevelSelect OnButtonClick 2", "wait 1", "click TaskPopup/OK");
        Assert.Equal(-36f, GameObject.Find("TargetMeter/Marker").GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Theory]
    [InlineData(0, 3, 0, 3, true)]
    [InlineData(0, 3, 1, 3, false)]
    [InlineData(1, 3, 1, 4, true)]
    [InlineData(1, 3, 0, 1, true)]
    [InlineData(2, 3, 1, 1, true)]
    public void DailyStreakByDate(int daysAgo, int day, int claimed, int newDay, bool offered)
    {
        // On the same day, an unclaimed day 3 stays 3 and is offered again, while a claimed one
        // stays 3 and is not offered. One day after a claim, the streak moves 3→4. One day without
        // a claim restarts it at 1. A two-day gap always restarts it at 1.
        BootAfter(daysAgo, day, claimed);
        Assert.Equal(newDay, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount));
        Assert.Equal(offered, DailyBonusScript.isDailyBonusAvaliable);
        // An offered bonus resets the claimed state to 0. The launch date is stored as today in
        // every row.
        Assert.Equal(offered ? 0 : 1, DailyBonusScript.i_DailyBonusClaimedState);
        Assert.Equal(offered, Shown("DailyBonus"));
        Assert.Equal(DateTime.Today.ToString(), PlayerPrefs.GetString("CheckDailyBonus"));
    }

    [Theory]
    [InlineData(4, 4, 3000)]
    [InlineData(9, 6, 7500)]
    public void DailyRewardByDay(int day, int shownDay, int reward)
    {
        BootAfter(0, day, 0);
        // Only one Day panel is visible, and days past 6 show Day6: day 4 pays 3000 coins, and day
        // 9 shows Day6 and pays 7500.
        Assert.Equal(new[] { shownDay }, Enumerable.Range(1, 6).Where(d => Shown("DailyBonus/Day" + d)));
        Do("click DailyBonus/Claim");
        Assert.Equal(reward, Coins);
    }

    [Fact]
    public void NoAdsBlocksTheVideoPlacementButNotTheRewardedOne()
    {
        Boot();
        PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
        Clear();
        // With no ads bought, the "video" placement refuses to show and the lf page ad shows
        // nothing. The free-coins rewarded video still plays and pays.
        Assert.False(Zenritro_UnityAdsManager.ShowUnityRewardedAd("video"));
        GameConfigs2018.mee.showRotationAds(1, AdsPageType.lf, false);
        Do("wait 0.5");
        Assert.False(AdShown);
        Do("click TopBar/Free500");
        Assert.Contains("Unity Ads shown: rewardedVideo", Printed);
        Assert.Equal(500, Coins);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void UnwatchedVideoGrantsNothing(ShowResult result)
    {
        Boot();
        // NextResult decides how the next show ends. A skipped or failed video pays nothing and
        // does not open the double-video popup.
        Advertisement.NextResult = result;
        Do("click TopBar/Free500");
        Assert.Contains("Unity Ads shown: rewardedVideo", Printed);
        Assert.Equal(0, Coins);
        Assert.False(Shown("WatchVideoPopup"));
        // Nor does a later interstitial that plays to the end: the reward belonged to that one show.
        Advertisement.NextResult = ShowResult.Finished;
        Assert.True(Zenritro_UnityAdsManager.ShowUnityRewardedAd("video"));
        Do("wait 0.1");
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void AdMobAdLoadedLaterIsShownWhenAskedFor()
    {
        Boot();
        // The menu took the loaded AdMob ad; without Unity Ads nothing else can fill a page.
        Zenritro_UnityAdsManager.mee = null;
        Clear();
        // The in-game request finds no loaded ad and shows nothing.
        GameConfigs2018.mee.showRotationAds(1, AdsPageType.ingame, false);
        Do("wait 0.2");
        Assert.False(AdShown);
        // The ad loaded during the wait is shown at once for this request.
        GameConfigs2018.mee.showRotationAds(1, AdsPageType.lf, false);
        Assert.True(AdShown);
        Clear();
        // With nothing loaded, the request is held and is shown once an ad arrives within the
        // wait. The page type stays lf and the pending flag returns to none.
        GameConfigs2018.mee.showRotationAds(1, AdsPageType.lf, false);
        Assert.False(AdShown);
        Do("wait 0.2");
        Assert.True(AdShown);
        Assert.Equal(AdsPageType.lf, GameConfigs2018.currentPageType);
        Assert.Equal(AdsPageType.none, Zenritro_AdmobManager.needAutoInterstitial);
    }

    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(1, 3, 3)]
    [InlineData(15, 15, 15)]
    public void WinUnlocksTheNextLevelOnlyFromTheHighest(int level, int unlocked, int expected)
    {
        UIHandler ui = Match(level, unlocked, eLEVELMODE.CarHit);
        // Hitting iTrashCarCount cars meets the CarHit goal with zero damage. Replaying level 1
        // with 3 unlocked keeps 3, and winning 15 of 15 stays at 15.
        Crash(ui, 0, LevelData.Instance.iTrashCarCount);
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(expected, StaticVariables.iUnlockLevels);
    }

    // Level 1 needs 2 car hits and 30% damage.
    [Theory]
    [InlineData(eLEVELMODE.CarHit, 0, 2, true)]
    [InlineData(eLEVELMODE.Damage, 300, 0, true)]
    [InlineData(eLEVELMODE.Combined, 299, 2, false)]
    [InlineData(eLEVELMODE.Combined, 300, 2, true)]
    public void WinByMode(eLEVELMODE mode, int damage, int hits, bool won)
    {
        // Combined needs both goals. 299 of 1000 is 29.9 %, under the 30 % needed, so two hits
        // alone leave the state at GamePlay.
        Crash(Match(1, 1, mode), damage, hits);
        Assert.Equal(won, Shown("LevelComplete"));
        Assert.Equal(won ? eGameState.LevelWin : eGameState.GamePlay, StaticVariables.mGameState);
    }

    [Fact]
    public void FailPaysHalfRoundedUp()
    {
        UIHandler ui = Match(1, 1, eLEVELMODE.CarHit);
        ui.UpdateDamageMeter(151);
        // CheckForLevelFail forces the fail page. Half of 151 is 75.5, rounded up to 76, which is
        // both shown and added to coins that start at 0.
        ui.CheckForLevelFail();
        Do("wait 1.5");
        Assert.True(Shown("LevelFail"));
        Assert.Equal("76", Text("LevelFail/Reward"));
        Assert.Equal(76, Coins);
    }

    [Theory]
    [InlineData(1, "InsaneCarCrash_1")]
    [InlineData(3, "InsaneCarCrash_2")]
    [InlineData(2, "InsaneCarCrash_3")]
    public void LevelListsPickTheScene(int level, string scene)
    {
        Boot();
        StaticVariables.iUnlockLevels = 3;
        ToLevels();
        // The scene is not in level order: level 1 → scene 1, level 2 → scene 3, level 3 → scene
        // 2.
        Do("click Level" + level, "wait 1");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelsOfferEveryFifthVisit()
    {
        Boot();
        ToLevels();
        // The first ToLevels is visit 1, and the loop makes visits 2 to 10. The offer appears on
        // visit 5. From visit 6 every level is unlocked, so visit 10 brings no offer.
        for (int visit = 2; visit <= 10; visit++)
        {
            Assert.False(Shown("LevelsOffer"));
            if (visit == 6)
                StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
            Do("click LevelSelection/Back", "wait 1", "click Garage/Play", "wait 1.5");
            Assert.True(Shown("LevelSelection"));
            if (visit == 5)
            {
                Assert.True(Shown("LevelsOffer"));
                Do("click LevelsOffer/Close");
            }
        }
        Assert.False(Shown("LevelsOffer"));
    }

    [Fact]
    public void BuyingAVehicleWithAndWithoutCoins()
    {
        Boot();
        StaticVariables.iTotalCoins = 10000;
        ToGarage();
        Do("click Garage/Next", "wait 1.2", "click Garage/Next", "wait 1.2");
        // The third car costs 6500, so buying it with coins leaves 10000 − 6500 = 3500 and sets
        // the third digit.
        Assert.Equal("6500", Text("Buy/Cost"));
        Do("click Garage/Buy");
        Assert.Equal(3500, Coins);
        Assert.Equal("10100000000000", StaticVariables.strUnlockedUpgrades);
        Assert.False(Shown("Garage/Buy"));
        Do("click Garage/Next", "wait 1.2");
        // The fourth car is bought through the store purchase instead. Coins stay at 3500, and the
        // unlock string becomes strUnlockedUpgradesRef.
        GoogleIAB.PayForTest(true);
        Do("click Garage/Buy");
        Assert.Equal(3500, Coins);
        Assert.Equal(StaticVariables.strUnlockedUpgradesRef, StaticVariables.strUnlockedUpgrades);
    }

    [Fact]
    public void VehicleIndexEnds()
    {
        Boot();
        ToGarage();
        Assert.False(Shown("Garage/Prev"));
        // Thirteen Next clicks go from Car1 to Car14, where Next is hidden. Sending Next straight
        // to GarageUI at the last car leaves Car14 selected, with its cost of 92350.
        for (int i = 0; i < 13; i++)
            Do("click Garage/Next", "wait 1.2");
        Assert.True(Shown("Car14"));
        Assert.False(Shown("Garage/Next"));
        Assert.True(Shown("Garage/Prev"));
        Do("send GarageUI OnButtonClick Next", "wait 1.2");
        Assert.True(Shown("Car14"));
        Assert.False(Shown("Garage/Next"));
        Assert.Equal("92350", Text("Buy/Cost"));
    }
}
