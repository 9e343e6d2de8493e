/*
 * Shows a persisted bonus countdown from the WaitForBonus component on the same object and marks
 * when it finishes. WaitForBonus calls TimeUpdate once per whole second, which writes the
 * remaining time to the label. When the wait ends, TimerComplete sets the completion flag and, for
 * hourly rewards, turns the claim buttons on. OnGiftCollected starts a fresh wait and clears the
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusTimer : MonoBehaviour {

	
	public static BonusTimer _instance;
	public WaitForBonus mWaitForBonus;
	public TextMesh _TextMesh=null;
	public Text _TeTimeDisplay=null;
	
	public GameObject _AlaramOn=null;
	
	public bool _IsTimeCompleted=false;
	
	private Image mImgFillBar;
	
	public bool _isDailyRewards;
	
	public bool _isHourlyRewards; 
	
	
	BonusTimer()
	{
		_instance = this;
	}
	
	void Awake()
	{
		// Awake runs before any Start, so these handlers are attached before WaitForBonus.Start
		// calls Init, which on a first launch fires the completion callback at once.
		mWaitForBonus = GetComponent<WaitForBonus>();
		mWaitForBonus._TimerUpdateCallBack += TimeUpdate;
		mWaitForBonus._WaitCompleteCallBack +=TimerComplete;
		mWaitForBonus._BonusDelivered +=OnBonusDelivered;
		
		
	}
	
	public void OnGiftCollected()
	{
			mWaitForBonus.ReStartTimer();
			_IsTimeCompleted = false;
	}
	
	void OnBonusDelivered()
	{
		if(_TextMesh!=null)
		{
			_TextMesh.text = "OPEN GIFT";
			
		}
	}
	
	public void DailyRewards()
	{
		if(_isDailyRewards)
		{
			
		}
	}
	
	void TimeUpdate(int seconds)
	{
		if(_TeTimeDisplay !=null)
		{
			// TimeSpan formatting gives hours, minutes and seconds, so 3599 shows as 00:59:59.
			_TeTimeDisplay.text = string.Empty+System.TimeSpan.FromSeconds(seconds);
			if(_isHourlyRewards)
			{
				// While time remains, the hourly claim button is switched off on every tick;
				// TimerComplete switches it back on.
				if(FreeCoinsScript.instance && FreeCoinsScript.instance._BClaimButton.enabled)
				{
					FreeCoinsScript.instance._BClaimButton.enabled = false;
				}
			}
		}
	}
	
	void TimerComplete()
	{
		_IsTimeCompleted = true;
		if(_isHourlyRewards)
		{
			if(FreeCoinsScript.instance!=null)
			{
				FreeCoinsScript.instance.EnabledClaimButton();
			}
			if(MainMenuScript.instance)
			{
				MainMenuScript.instance.ClaimButtonState(true);
			}
		}
	}
	public bool CheckTimeStatus()
	{
		return(_IsTimeCompleted);
	}
}
