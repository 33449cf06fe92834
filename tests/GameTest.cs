// Test helpers: each test boots the start with a PlayerPrefs file of its own, acts as a player
// would (the start's own lines) and reads what came back.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Console.SetOut(output);
    }

    // The game as the start boots it, with the statics a new process would have.
    protected void Boot()
    {
        SetStatic(typeof(MenuHandler), "_showAds", 1);
        SetStatic(typeof(Zenritro_GPGManager), "autoSignInOnceDone", false);
        StaticVariables.mGameState = eGameState.None;
        StaticVariables.isShowLevelsPage = false;
        StaticVariables.iShowLevelsPopUP = 0;
        StaticVariables.iShowUpgradesPopUP = 0;
        InappButtonLocker.AllInappButtons.Clear();
        PushNotificator.showInappDiscountFromPush = false;
        GameConfigs2018.fromPromo = false;
        GameConfigs2018.currentRewardDetrails = GTARewardType.none;
        GameConfigs2018.currentPageType = AdsPageType.none;
        Zenritro_AdmobManager.needAutoInterstitial = AdsPageType.none;
        Scenes.Boot(prefs);
        Do("wait 2");
    }

    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Player.Do(line);
    }

    // Everything printed so far; Clear() starts afresh.
    protected string Printed => output.ToString();

    protected void Clear()
    {
        output.GetStringBuilder().Clear();
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
