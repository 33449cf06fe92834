/*
 * Holds the game's shared settings and progress. Coins, the unlocked level count, the selected
 * level and upgrade, the upgrade string and the sound flag are properties that read and write
 * PlayerPrefs on every access, so they persist between sessions. The rest are plain static fields
 * that last only while the app runs: the current game state, scene names passed between scenes,
 * prices and level groupings.
 */
using System.Collections.Generic;

public static class StaticVariables
{
    public static int iTotalCoins
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetInt(StaticVariables.str_TotalCoins, 0);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(StaticVariables.str_TotalCoins, value);
        }
    }

    public static int iUnlockLevels
    {
        get
        {
            // Defaults to 1, so the first level is open on a fresh install. UIHandler raises it by
            // one per first-time win, up to iTotalLevels.
            return UnityEngine.PlayerPrefs.GetInt(StaticVariables.str_UnlockedLevels, 1);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(StaticVariables.str_UnlockedLevels, value);
        }
    }

    public static string strUnlockedUpgrades
    {
        get
        {
            // The default has 14 characters, a '1' followed by zeros, the same length as
            // iTotalUpgrades and strUnlockedUpgradesRef.
            return UnityEngine.PlayerPrefs.GetString("strUnlockedUpgrades", "10000000000000");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetString("strUnlockedUpgrades", value);
        }
    }

    public static int iCurrentLevel
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetInt(StaticVariables.str_SelectedLevel, 1);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(StaticVariables.str_SelectedLevel, value);
        }
    }

    public static int iCurrentUpgrades
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetInt(StaticVariables.str_SelectedUpgrades, 1);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(StaticVariables.str_SelectedUpgrades, value);
        }
    }

    public static int iSoundStatus
    {
        get
        {
            // Stored as 0 or 1 and used directly as a volume, so the default of 1 is full sound.
            return UnityEngine.PlayerPrefs.GetInt(StaticVariables.str_SoundStatus, 1);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(StaticVariables.str_SoundStatus, value);
        }
    }

    public static bool forMobile = false;
    
    /// <summary>
    /// UIHandler reads this to decide which button names it acts on. It is never saved.
    /// </summary>
    public static eGameState mGameState = eGameState.None;

    public static bool isTutorialMode = false;

    /// <summary>
    /// The key that UIHandler stores once the instructions are confirmed.
    /// </summary>
    public static string str_InstructionPage = "Instr_Game";

    /// <summary>
    /// UIHandler sets this to the destination just before it loads LoadingScene.
    /// </summary>
    public static string str_SceneToLoad = "MenuSceneNew";

    public static string str_LoadedSceneToLoad = "MenuSceneNew";

    /// <summary>
    /// Key names for the PlayerPrefs-backed properties above. Renaming one makes that value read
    /// back as its default.
    /// </summary>
    private static string str_TotalCoins = "_TotalCoins";

    private static string str_UnlockedLevels = "_UnlockedLevel";

    private static string str_SelectedLevel = "SC_CurrentSelectedLevel";

    private static string str_SelectedUpgrades = "SC_CurrentSelectedUpgrades";
    
    public static int iTotalLevels = 15;

    public static int iTotalUpgrades = 14;

    public static string strUnlockedUpgradesRef = "11111111111111";

    public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.Low;

    public static bool isShowLevelsPage = false;

    public static bool isShowUpgrades = false;

    public static int iShowLevelsPopUP = 0;

    public static int iShowUpgradesPopUP = 0;

    public static int _WatchVideoShop = 1000;

    public static int _ShopCoin1 = 3500;

    public static int _ShopCoin2 = 8500;

    public static int _ShopCoin3 = 18000;

    public static int _ShopCoin4 = 35500;

    public static int _ShopCoin5 = 65500;

    public static int _ShopCoin6 = 112500;

    /// <summary>
    /// Together the three scene lists hold each level from 1 to 15 exactly once, matching
    /// iTotalLevels.
    /// </summary>
    public static List<int> _Scene1_Levels = new List<int>
    {
        1,
        6,
        9,
        11
    };

    public static List<int> _Scene2_Levels = new List<int>
    {
        3,
        7,
        12,
        14
    };

    public static List<int> _Scene3_Levels = new List<int>
    {
        2,
        4,
        5,
        8,
        10,
        13,
        15
    };

    /// <summary>
    /// Twenty entries, starting at 0.
    /// </summary>
    public static int[] _BuyCost = new int[]
    {
        0,
        3500,
        6500,
        12500,
        18500,
        25500,
        32500,
        45500,
        58500,
        68500,
        74500,
        79500,
        88350,
        92350,
        99650,
        104250,
        109985,
        116500,
        121020,
        135000
    };

    /// <summary>
    /// Twenty-three entries. The first is 0 and every other entry is 2.
    /// </summary>
    public static int[] _VideoCount = new int[]
    {
        0,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2,
        2
    };

    /// <summary>
    /// A static initializer, so it is set before any property reads it, even though it is declared
    /// last.
    /// </summary>
    private static string str_SoundStatus = "SC_Sound";
}
