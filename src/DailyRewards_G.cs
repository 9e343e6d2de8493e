/*
 * Runs a daily-reward cycle kept in PlayerPrefs. It stores a start time in ticks and counts
 * elapsed "days" as whole periods of mISecValue seconds, then compares that count with the number
 * of gifts collected, "Dayscompleted". When a new period begins and none was skipped, the next
 * gift is unlocked through DailyRewardsScript. Skipping a period, or waiting past a boundary after
 * all _iNumberOfDays gifts, restarts the cycle from now. Checks run on Awake, pause and quit.
 */
using UnityEngine;
using System;
public class DailyRewards_G : MonoBehaviour 
{
	public static DailyRewards_G _instance;
	public DateTime _DTStoredValue;
	public long mlongval;
	public long mLSeconds=10;
	public int mISecValue =10; 
	public TimeSpan mTimeSpan;
	public long _LoPrevious;
	public int mDays;
	public float _fTime;
	public bool _bIsconverting;
	
	public int _iDaysGone;
	
	public int _iGiftCollected;
	public int _iNumberOfDays =5;
	
	public int TotalCoins;
	
	public int MaxLimitSconds;
	
	private int mDaysCompleted;
	
	DailyRewards_G()
	{
		_instance = this;
	}
	
	void Awake()
	
	{
		
		InitialDateCheck();
		
	}
	
	
	void InitialDateCheck()
	{
		// On the first run the current time becomes the start of the cycle; the separate flag key
		// marks that it has been stored.
		if(PlayerPrefs.GetInt("SetstoredTime") ==0)
		{
			_DTStoredValue = DateTime.Now;
			PlayerPrefs.SetInt("SetstoredTime",1);
			PlayerPrefs.SetString("TimeStored",string.Empty+_DTStoredValue.Ticks);
		}
		mlongval = DateTime.Now.Ticks - Convert.ToInt64(PlayerPrefs.GetString("TimeStored"));
		
		mTimeSpan = new TimeSpan(mlongval);
		// A negative elapsed time means the clock now reads earlier than the stored start, so the
		// cycle restarts.
		if(mTimeSpan.TotalSeconds<0)
		{
			ResetValue();
		}
		CheckForDayCompletion();
		
		if(mDays<=4)
		{
			
			TimeCalculation();
			// Sets the next boundary to the end of the current period. For example, 25 seconds
			// elapsed with a 10-second period gives mDays 2 and mLSeconds 30.
			mLSeconds = ((mDays+1) * mISecValue);
			
		}
		_LoPrevious = mLSeconds;
		_iDaysGone = mDays;
		// This is the one-based number of the next gift, so 0 collected gives 1.
		_iGiftCollected = PlayerPrefs.GetInt("Dayscompleted")+1;
	}
	
	void ResetValue()
	{
		mLSeconds = mISecValue;
		_LoPrevious = mLSeconds;
		_iDaysGone = 0;
		_DTStoredValue = DateTime.Now;
		PlayerPrefs.SetString("TimeStored",string.Empty+_DTStoredValue.Ticks);
		TimeCalculation();
		
		DataHandler._instance._IsCompleteADay = 0;
		PlayerPrefs.SetInt("Dayscompleted",0);
		
		if(DailyRewardsScript._instance)
		{
			DailyRewardsScript._instance.SetButtonInteractables(true);
			DailyRewardsScript._instance.SetButtonState(_iDaysGone);
		}
		
		_iGiftCollected = PlayerPrefs.GetInt("Dayscompleted")+1;
	}
	
	void TimeCalculation()
	{
		mlongval = (DateTime.Now.Ticks) - (long.Parse(PlayerPrefs.GetString("TimeStored")));
		
		mTimeSpan = new TimeSpan(mlongval);
		
		// The cast truncates, so 25 seconds over a 10-second period gives 2.
		mDays = ((int)(mTimeSpan.TotalSeconds/mISecValue));
		_fTime = (float)mTimeSpan.TotalSeconds;
		
		
		
	}
	
	
	public void CheckForDayCompletion()
	{
		TimeCalculation();
		// Advances only when a boundary has passed and the collected count equals mDays, meaning
		// no day was skipped, and gifts of the cycle are left (after the last one the cycle resets).
		if(mTimeSpan.TotalSeconds>_LoPrevious && (mDays-PlayerPrefs.GetInt("Dayscompleted"))<1 && (mDays - PlayerPrefs.GetInt("Dayscompleted"))>= 0 && PlayerPrefs.GetInt("Dayscompleted") < _iNumberOfDays)
		{
			// Moves the boundary forward one period, for example from 10 to 20 seconds.
			mLSeconds += mISecValue; 
			_LoPrevious = mLSeconds;
			_iDaysGone ++;
			// Re-arms collection so that the newly unlocked day can be claimed once.
			DataHandler._instance._IsCompleteADay = 0;
			_bIsconverting = true;
			if(DailyRewardsScript._instance)
			{
				DailyRewardsScript._instance.SetButtonState(_iDaysGone);
				DailyRewardsScript._instance.SetButtonInteractables(true);
			}
		}
		else
		{
		   if(_bIsconverting)
		   {
		   		_bIsconverting = false;
		   }
		}
		
		// For example, 20 seconds elapsed gives mDays 2; with only 1 gift collected, the
		// difference of 1 restarts the cycle.
		if(((mDays-PlayerPrefs.GetInt("Dayscompleted"))>= 1) || (PlayerPrefs.GetInt("Dayscompleted") == _iNumberOfDays && mTimeSpan.TotalSeconds > _LoPrevious))
		{
			ResetValue();
		}
	}
	void OnApplicationQuit()
	{
		CheckForDayCompletion();
		if(mTimeSpan.TotalSeconds > _LoPrevious && (PlayerPrefs.GetInt("Dayscompleted")-mDays)<=1)
		{
			_DTStoredValue  = DateTime.Now;
			PlayerPrefs.SetString("TimeStored",string.Empty+_DTStoredValue.Ticks);
		}
	}
	
	void OnApplicationPause()
	{
		CheckForDayCompletion();
	}
	
	
	
	public void CollectGift(int pcoins)
	{
		// Calls are ignored while _bIsconverting is true. An advancing check sets it, and the next
		// check that does not advance clears it.
		if(!_bIsconverting)
		{
			mDaysCompleted = PlayerPrefs.GetInt("Dayscompleted");
			// This gate allows one collection per unlocked day: it is set to 1 here and back to 0
			// on an advance or a reset.
			if(DataHandler._instance._IsCompleteADay == 0)
			{
				if(DailyRewardsScript._instance)
				{
					DailyRewardsScript._instance.SetButtonInteractables(false);
				}
				mDaysCompleted++;
				DataHandler._instance._IsCompleteADay = 1;
				PlayerPrefs.SetInt("Dayscompleted",mDaysCompleted);
				_iGiftCollected = PlayerPrefs.GetInt("Dayscompleted")+1;
			}
		}
	}
}
