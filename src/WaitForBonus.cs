/*
 * Counts down a wait of _WaitForSeconds that persists across sessions in PlayerPrefs.
 * "TimeRemaining" holds the seconds left and "TimeBefore" holds the tick stamp of the last save.
 * On start or resume, Init subtracts the real seconds that passed since that stamp. Update counts
 * down per frame, fires _TimerUpdateCallBack once per whole second and, at zero, calls
 * DeliverGift, which stops the timer and fires _WaitCompleteCallBack. ReStartTimer begins a full
 * new wait.
 */
using UnityEngine;

public class WaitForBonus : MonoBehaviour
{
	public 	delegate void TimerUpdate(int pSeconds);
	public 	TimerUpdate _TimerUpdateCallBack;
	public delegate void BonusDelivered();
	public 	BonusDelivered _BonusDelivered;
	public delegate void WaitComplete();
	public 	WaitComplete _WaitCompleteCallBack;
	
	
	
	private bool			_TimerActive 			= false;
	public int				_WaitForSeconds 		= 3600;
	public float 			_RemainingTime			= 100000;
	
	private int				tRemainingtime;
	private long				tTimeNow;
								
	/// <summary>
	/// Starting high makes the first whole-second check pass, so the label updates on the first
	/// frame.
	/// </summary>
	int 					_PreviousRemainingTime 	= 100000;
	
	void Start()
	{
		// Init may stop the timer again: on a first launch it delivers the gift at once.
		_TimerActive = true;
		Init();
	}
	
	
	public int TimeRemaining()
	{
		return((int)_RemainingTime);
	}
	
	void Init()
	{
		if(PlayerPrefs.HasKey("TimeBefore"))
		{
			long 	_TimeBefore			= long.Parse(PlayerPrefs.GetString("TimeBefore"));
			tTimeNow 						= System.DateTime.Now.Ticks;
			long diffTime 					= tTimeNow - _TimeBefore ;
			// A tick is 100 nanoseconds, so 25,000,000 ticks become 2 whole seconds.
			long tDiff 					= (((int)(diffTime / System.TimeSpan.TicksPerSecond)));
			// The stamp is refreshed before the time away is applied, so the next resume measures
			// from this point.
			PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);
			
			SetTimeDifferenceSinceLastVisit(tDiff);
		}
		else
		{
			tTimeNow						= System.DateTime.Now.Ticks;
			PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);
			PlayerPrefs.SetInt("TimeRemaining",0);
			DeliverGift();
		}
		
	}
	void SetTimeDifferenceSinceLastVisit(long tDiff)
	{
   		// 259200 seconds is 72 hours; an absence that long restarts a full wait.
   		if ( tDiff >= 259200)
   		{
   			ResetTimer();
   		}
   		else
   		{
				// For example, 1000 saved seconds after 300 seconds away leave 700, while 1200
				// seconds away clamp to 0.
				_RemainingTime			= PlayerPrefs.GetInt("TimeRemaining");
   				_RemainingTime			-= tDiff;

   				if(_RemainingTime < 0)
   				{
   					_RemainingTime	= 0;
   				}
   				else if(_RemainingTime >= _WaitForSeconds)
   				{
   					_RemainingTime	= _WaitForSeconds;
   				}
   				PlayerPrefs.SetInt("TimeRemaining",(int)_RemainingTime);
				
				// The timer is armed even at 0, so the next Update calls DeliverGift and the
				// completion callback fires.
				_TimerActive = true;
		}
	}
	
	
	void Update ()
	{
		if(_TimerActive == true)
		{
			
			if(_RemainingTime >0)
			{
				_RemainingTime 				-= Time.deltaTime;
				
				tRemainingtime 				= (int)_RemainingTime;
				
				// Callbacks fire once per whole-second drop; for example, 59.98 truncates to 59
				// after a previous value of 60.
				if(_PreviousRemainingTime - tRemainingtime >=1)
				{
					_PreviousRemainingTime 	= tRemainingtime;
					PlayerPrefs.SetInt("TimeRemaining",tRemainingtime);
					

					if(_TimerUpdateCallBack != null)
					{
						_TimerUpdateCallBack(tRemainingtime);
						
					}
				}
			}
			else
			{
				
				DeliverGift();
			}
		}
	}
	
	void ResetTimer()
	{
		_RemainingTime 				= _WaitForSeconds;
		_PreviousRemainingTime 		= (int)_RemainingTime;
		_TimerActive 				= true;
		PlayerPrefs.SetInt("TimeRemaining",(int)_RemainingTime);
	}
	
	public void ReStartTimer()
	{
		tTimeNow					= System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);
		ResetTimer();
	}
	
	public void DeliverGift()
	{
		// Stopping the timer here makes Update stop calling DeliverGift, so delivery happens once
		// per wait.
		_RemainingTime 				= 0;
		_PreviousRemainingTime 		= (int)_RemainingTime;
		_TimerActive 				= false;
		PlayerPrefs.SetInt("TimeRemaining",_PreviousRemainingTime);
		tTimeNow					= System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);
		
		if(_WaitCompleteCallBack != null)
		{
			_WaitCompleteCallBack();
		}
	}
	
	public bool isReadytoGiveGift()
	{
		// Returns true while the countdown runs and false once the gift has been delivered.
		return(_TimerActive);
	}

	void OnDestroy()
	{
		tRemainingtime					= (int)_RemainingTime;
		PlayerPrefs.SetInt("TimeRemaining",tRemainingtime);
		tTimeNow					= System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);

	}
	
	void OnApplicationQuit()
	{
		tRemainingtime					= (int)_RemainingTime;
		PlayerPrefs.SetInt("TimeRemaining",tRemainingtime);
		tTimeNow					= System.DateTime.Now.Ticks;
		PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);
	}

	void OnApplicationPause(bool pPaused)
	{
		// Both keys are saved on pause; on resume, Init applies the time spent away.
		if(pPaused)
		{
			tRemainingtime					= (int)_RemainingTime;
			PlayerPrefs.SetInt("TimeRemaining",tRemainingtime);
			tTimeNow						= System.DateTime.Now.Ticks;
			PlayerPrefs.SetString("TimeBefore",string.Empty+tTimeNow);
		}
		else
		{
			Init();
		}
	}
}
