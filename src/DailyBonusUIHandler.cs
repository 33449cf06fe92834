/*
 * This drives the daily bonus panel. On Start it shows only the day marker for the stored streak
 * day, capped at 6, with a reward message. While the bonus is open and unclaimed, Update
 * overwrites that text every frame with a countdown. Claiming adds the day's coins, sets the
 * claimed flag and closes the panel through the menu handler.
 */
using UnityEngine;
using UnityEngine.UI;
public class DailyBonusUIHandler : MonoBehaviour {

	public Image[] _TodayButton;
	public Text _ClaimBonusTimer;
	private System.DateTime _today;
	private System.DateTime _NextClaimDay;

	void Start()
	{


		_today = System.DateTime.Today;
		// Midnight today plus 24 hours is the next midnight. At 18:30 the countdown reads
		// 05:30:00.
		_NextClaimDay = System.DateTime.Today.AddHours (24);
		setDataBasedOnSelected ();
	}

	void Update()
	{
		if (_ClaimBonusTimer) {
			if(DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState==0)
			{
			
			System.TimeSpan timeSpan=_NextClaimDay-System.DateTime.Now;
			_ClaimBonusTimer.text="Bonus Ends in\n"+timeSpan.Hours.ToString("00")+":"+timeSpan.Minutes.ToString("00")+":"+timeSpan.Seconds.ToString("00");
			
			}else
			       {
				 
				_ClaimBonusTimer.text=string.Empty;
	       
			    }
		}
	}

	public void setDataBasedOnSelected()
	{
		int _CurrentDay = PlayerPrefs.GetInt (DailyBonusScript._dailyBonusDaysCount);
		// Streak days beyond 6 all pay and display as day 6.
		if (_CurrentDay > 6) {
			_CurrentDay = 6;
		}
		for (int _j=0;_j<_TodayButton.Length;_j++) {
		
			_TodayButton[_j].gameObject.SetActive(false);
		}
		// This turns the 1-based day into an array index. A missing key reads as 0 and is clamped
		// to index 0, so the array needs at least six entries.
		_CurrentDay--;
		if (_CurrentDay < 0) {
			_CurrentDay=0;
		}
		_TodayButton [(_CurrentDay)].gameObject.SetActive (true);
		if (_ClaimBonusTimer) {
			int _CurrentBonus=0;
			switch(_CurrentDay+1)
			{
			case 1:
				_CurrentBonus+=500;
				break;
			case 2:
				_CurrentBonus+=1000;
				break;
			case 3:
				_CurrentBonus+=1500;
				break;
			case 4:
				_CurrentBonus+=3000;
				break;
			case 5:
				_CurrentBonus+=5000;
				break;
			case 6:
				_CurrentBonus+=7500;
				break;
			}
			_ClaimBonusTimer.text="Congratulations! You got "+_CurrentBonus+" coins for free today.";
		}
	}

	public void OnClaimClick()
	{
		CheckDailyBonus ();

	}

	private void CheckDailyBonus()
	{
		int _CurrentBonus=0;
		// The switch here uses the day itself, so a stored 0 adds no coins. Day 4 adds 3000.
		int _CurrentDay = PlayerPrefs.GetInt (DailyBonusScript._dailyBonusDaysCount);
		if (_CurrentDay > 6) {
			_CurrentDay = 6;
		}
		switch(_CurrentDay)
		{
		case 1:
			_CurrentBonus+=500;
			break;
		case 2:
			_CurrentBonus+=1000;
			break;
		case 3:
			_CurrentBonus+=1500;
			break;
		case 4:
			_CurrentBonus+=3000;
			break;
		case 5:
			_CurrentBonus+=5000;
			break;
		case 6:
			_CurrentBonus+=7500;
			break;
		}

		ExternalInterfaceHandler.Instance.ShowToastMsg ("congratulations, "+_CurrentBonus+" Coins Added Successfully");
		StaticVariables.iTotalCoins += _CurrentBonus;
		// A claimed flag of 1 makes Update clear the timer text and lets tomorrow's Awake advance
		// the streak.
		DailyBonusScript.i_DailyBonusClaimedState = 1;
		OnCloseClick ();
	}


	public void OnCloseClick()
	{
		MenuHandler.Instance.OnButtonClick ("DailyBonusClose");
	}
}
