/*
 * On Awake, this reads PlayerPrefs to decide whether today's daily bonus can be claimed and which
 * streak day it is, then publishes the result in a static flag that other scripts read. The
 * claimed state is kept as 0 or 1, and the stored date is rewritten to today on every run.
 */
using UnityEngine;

public class DailyBonusScript : MonoBehaviour {

	public static bool isDailyBonusAvaliable;

	private static string _dailyBonusStrin = "CheckDailyBonus";
	public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
	private static string _dailyBonusClaimed = "IsDailyBonusClaimed";

	public static int i_DailyBonusClaimedState {
		get { return PlayerPrefs.GetInt (_dailyBonusClaimed, 0); }
		set{ PlayerPrefs.SetInt (_dailyBonusClaimed, value); }
	}

	void Awake () {
		// No stored date means the first launch, so the streak starts at day 1 and is unclaimed.
		if (!PlayerPrefs.HasKey (_dailyBonusStrin)) {
			//FirstTime
			isDailyBonusAvaliable=true;
			PlayerPrefs.SetString (_dailyBonusStrin, System.DateTime.Today.ToString ());
			PlayerPrefs.SetInt (_dailyBonusDaysCount, 1);
			i_DailyBonusClaimedState=0;
		
		} else { 


			System.DateTime _today = System.DateTime.Today;

			System.DateTime _PreviousDay = System.DateTime.Parse (PlayerPrefs.GetString (_dailyBonusStrin));

			System.TimeSpan _Difference = _today - _PreviousDay;

			int _DailyBonusCurrentDay = PlayerPrefs.GetInt (_dailyBonusDaysCount);

			// The streak only advances when the last run was exactly one day ago and that bonus
			// was claimed. For example, yesterday's run with the flag at 1 and day 3 becomes day
			// 4. Yesterday unclaimed, or a gap of two or more days, falls through to the final
			// branch.
			if (_Difference.TotalDays == 1 && i_DailyBonusClaimedState == 1) {
				_DailyBonusCurrentDay = _DailyBonusCurrentDay + 1;
				isDailyBonusAvaliable = true;
				i_DailyBonusClaimedState=0;
			}else if(_Difference.TotalDays<=0)
			{
				if (i_DailyBonusClaimedState == 0) {
					isDailyBonusAvaliable = true;
				} else {
					isDailyBonusAvaliable=false;
				}
			} else {
				i_DailyBonusClaimedState=0;
				_DailyBonusCurrentDay = 1;
				isDailyBonusAvaliable = true;
			}
			// The date is rewritten on every launch, so the next gap is measured from the last
			// run, not from the last claim.
			PlayerPrefs.SetString (_dailyBonusStrin, _today.ToString ());
			PlayerPrefs.SetInt (_dailyBonusDaysCount, _DailyBonusCurrentDay);

		}
	}
}
