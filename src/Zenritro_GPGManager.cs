/*
 * Sets up Google Play Games as Unity's Social platform and wraps sign-in, achievements and the
 * leaderboard in static methods. Awake stores the instance in mee, which checkAchievementUnlock
 * and getStats read. Start activates the platform and fills the ten achievement ids. Two parallel
 * arrays map a level to an achievement: the level's position in unlockAchievementsInThisLevel
 * picks the same position in allAchievements. The UI methods sign in on demand and open the UI
 * only if that sign-in succeeds.
 */
using UnityEngine;


using GooglePlayGames;

using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System;

public class Zenritro_GPGManager : MonoBehaviour {

	public static Zenritro_GPGManager mee;
	/// <summary>
	/// Holds a level number for each achievement slot: entry i unlocks allAchievements[i], so the
	/// two arrays must line up by index.
	/// </summary>
	public int[] unlockAchievementsInThisLevel= new int[10];
	public static string[] allAchievements=new string[10];
    static bool autoSignInOnceDone;
	void Awake(){
        mee = this;
	}
   
    // Use this for initialization
    void Start () {

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate the Google Play Games platform
		
		
		PlayGamesPlatform.Activate();
		((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("LEADERBOARD_ID_PLACEHOLDER");
		allAchievements[0] = "ACHIEVEMENT_ID_0_PLACEHOLDER";
		allAchievements[1] = "ACHIEVEMENT_ID_1_PLACEHOLDER";
		allAchievements[2] = "ACHIEVEMENT_ID_2_PLACEHOLDER";
		allAchievements[3] = "ACHIEVEMENT_ID_3_PLACEHOLDER";
		allAchievements[4] = "ACHIEVEMENT_ID_4_PLACEHOLDER";
		allAchievements[5] = "ACHIEVEMENT_ID_5_PLACEHOLDER";
		allAchievements[6] = "ACHIEVEMENT_ID_6_PLACEHOLDER";
		allAchievements[7] = "ACHIEVEMENT_ID_7_PLACEHOLDER";
		allAchievements[8] = "ACHIEVEMENT_ID_8_PLACEHOLDER";
		allAchievements[9] = "ACHIEVEMENT_ID_9_PLACEHOLDER";
	}
    public static void AutoGoogleSignIn()
    {
        // The flag is set before the attempt, so even a failed sign-in is not tried again by later
        // calls.
        if (autoSignInOnceDone) return;
        autoSignInOnceDone = true;
        if (Social.localUser != null && Social.localUser.authenticated)
        {
            getStats();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Google Play Success=" + success);
                if (success)
                {
                    getStats();
                }
                return;
            });
        }
    }
    public static void showAchievements()
	{
		// The toast is only a warning; the Social calls below still run.
		if(mee == null){
			Zenritro_Utils2018.jarToast("GooglePlayManager.cs not added...", false,false);
		}
		if(Social.localUser.authenticated){
			Debug.Log("Opening ShowAchievementsUI");
			Social.ShowAchievementsUI();
		}else{
			Social.localUser.Authenticate((bool success) =>{
				Debug.Log("Google Play Success=" + success);
				if (success) {
					Debug.Log("Opening ShowAchievementsUI");
					Social.ShowAchievementsUI();
				} 
				return;
			});
		}
	}

	public static void showLeaderBoard(){
		
		if(mee == null){
			Zenritro_Utils2018.jarToast("GooglePlayManager.cs not added...", false,false);

		}
		if(Social.localUser.authenticated){
			Debug.Log("Opening ShowLeaderboardUI");
			Social.ShowLeaderboardUI();
		}else{
			Social.localUser.Authenticate((bool success) =>{
				Debug.Log("Google Play Success=" + success);
				if (success) {
					Debug.Log("Opening ShowLeaderboardUI");
					Social.ShowLeaderboardUI();
				} 
				return;
			});
		}
		
	}

	public static void checkAchievementUnlock(int currentLevel){
		// This is only a warning. With mee null, the lookup below throws NullReferenceException,
		// and the catch logs it.
		if(mee == null || mee.unlockAchievementsInThisLevel.Length < allAchievements.Length){
			Zenritro_Utils2018.jarToast("Achievements are not defined in unlockAchievementsInThisLevel \n or GooglePlayManager.cs not added..", false,false);

		}

		try{
			// Example: with unlockAchievementsInThisLevel {3, 7, ...} and currentLevel 7,
			// tempvalue is 1 and allAchievements[1] is reported at 100 percent. A level that is
			// not listed gives -1 and nothing is reported. With duplicate levels, only the first
			// matching slot unlocks.
			int tempvalue = Array.IndexOf(mee.unlockAchievementsInThisLevel,currentLevel);
			if(tempvalue!=-1){
				if(Social.localUser.authenticated){
					Social.ReportProgress(allAchievements[tempvalue], 100.0, (bool success) => {
						Zenritro_Utils2018.jarToast("Acheivement Unlocked=" + success + " id=" + allAchievements[tempvalue],true,false);
					});
				}else{
					Zenritro_Utils2018.jarToast("Google Play Not signed in Ach=" + tempvalue,true,false);
				}
			}
		}catch(Exception e){
			Debug.LogError("Acheivement error"+ e.Message);
		}
	}
	public static void UnLockThisAch(int achNo){
		// Unlike checkAchievementUnlock, this makes no sign-in check, and achNo must lie between 0
		// and 9.
		Social.ReportProgress(allAchievements[achNo], 100.0, (bool success) => {
			Zenritro_Utils2018.jarToast("Acheivement Unlocked=" + success + " id=" + allAchievements[achNo],true,false);
		});

	}
	public static void submitScoreToLeaderBoard(int scoree){

		if(Social.localUser.authenticated){
			Social.ReportScore(scoree, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
				// The toast reports the score whether or not success is true.
				Zenritro_Utils2018.jarToast("Google Play Leader Score submitted=" + scoree,true,false);
			});
		}else{
			Zenritro_Utils2018.jarToast("Google Play Not signed in Ach=" + scoree,true,false);
		}
	}

	public static void signOut(){
		((PlayGamesPlatform)Social.Active).SignOut ();
		Debug.Log ("Signed Out");
	}

	public static void getStats(){
		((PlayGamesLocalUser)Social.localUser).GetStats((CommonStatusCodes rc, PlayerStats stats) => {
			// Status codes at or below zero count as success. The session count goes by
			// SendMessage to a method named playerstats on this object, which needs mee to be set.
			if(rc <= 0){
				Debug.Log(stats.NumberOfSessions);
				mee.gameObject.SendMessage("playerstats",stats.NumberOfSessions);
			}else{
				
			}
		});
	}
}
