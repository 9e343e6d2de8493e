/*
 * Runs a daily-reward screen. Start hides the video option on Custom builds, registers the
 * total-coins text with GUIHandler, turns off main-menu input and highlights the current day from
 * DailyRewards_G._instance._iDaysGone. That day's amount is kept in miCoinsRewarded and shown both
 * as the normal bonus and as a doubled video bonus. "CollectCoins" passes the amount to
 * CollectGift and animates it toward the total, and "WatchVideo" requests a video ad whose
 * callback grants double. Closing turns main-menu input back on and removes the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DailyRewardsScript : GuiItemsManagerExtended
{
	public static DailyRewardsScript _instance;
    public List<Image> _RewardsButtons = new List<Image>();
	public Sprite _PresentDay;
	public Sprite _NormalDay;
	public Text _TeTitle;
    public Text _TeDailyBonusNormal;
    public Text _TeDailyBonusWatch;
	public Text _TeTotalCoins;
	public Text _TextToMove;
	public RectTransform _RTrNormalBonus;
	public RectTransform _RTrWatchBonus;
	public List<int> _CoinsAwrded=new List<int>();
	public bool _IsDailyBonusRunning;
    public Button _BNormalBonus;
    public Button _BWatchBonu;
    public Selectable _SelClose;
    int miCoinsRewarded;
    [SerializeField]
    GameObject _GoWatchVBtn;
    [SerializeField]
    Text _ORText;
    [SerializeField]
    RectTransform _RTrCollectCoin;
    [SerializeField] float _fCoinXPos;
    Vector3 mV3CoinBtnPos;
	
    /// <summary>
    /// Each construction overwrites the static _instance, so it refers to the most recently created
    /// screen.
    /// </summary>
    private DailyRewardsScript ()
    {
		_instance=this;
	}

    void Start()
	{
		BuiltType();
		BeginEntry(null);
		GUIHandler._sinstance.AddTextToList(_TeTotalCoins);
		if(MainMenuScript.instance!=null)
			MainMenuScript.instance.OnDisableUIInteractions();

        // Both branches highlight the same day. The collect buttons are disabled only when the
        // days counter differs from the saved "Dayscompleted" value.
        if (DailyRewards_G._instance._iDaysGone == PlayerPrefs.GetInt("Dayscompleted"))
        {
            SetButtonState(DailyRewards_G._instance._iDaysGone);
        }
        else
        {
            SetButtonState(DailyRewards_G._instance._iDaysGone);
            SetButtonInteractables(false);
        }
        _IsDailyBonusRunning = true;
		// This runs after the branch above, so a value of 1 disables collecting even when the day
		// counts match.
		if(DataHandler._instance._IsCompleteADay == 1)
		{
		    SetButtonInteractables(false);
		}
        // Stops the total-coins animation when the screen opens.
        _TeTotalCoins.gameObject.GetComponent<AnimationWithCurves_UI>().StopAnimating();
	}

    private void BuiltType()
    {
        // On Custom builds the watch button and the OR text are hidden, and the collect button
        // moves to x = _fCoinXPos while keeping its y and z.
        if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType==eEXTERNAL_Build_Type.CustomWithQuit)
        {
            if (_GoWatchVBtn != null)
                _GoWatchVBtn.SetActive(false);
            if (_ORText != null)
                _ORText.enabled = false;
            if (_RTrCollectCoin != null)
            {
                mV3CoinBtnPos = _RTrCollectCoin.localPosition;
                mV3CoinBtnPos.x = _fCoinXPos;
                _RTrCollectCoin.localPosition = mV3CoinBtnPos;
            }
        }
    }

    public override void OnBackButtonPressed()
    {
        if (_IsButtonInteractable)
        {
			OnBack();
		}
	}

	public void SetButtonState(int pvalue)
	{
        // Clamps to the last button. With 7 buttons and pvalue 9, button 6 is highlighted and the
        // title reads "Day 7". An empty list gives -1, so the loop does nothing.
        if (pvalue >= _RewardsButtons.Count)
            pvalue = _RewardsButtons.Count - 1;
		for(int i=0;i<_RewardsButtons.Count;i++)
		{
			if(i==pvalue)
			{
				_RewardsButtons[i].sprite = _PresentDay;
				_TeTitle.text = "Daily Rewards - Day " + (pvalue + 1);
				// _CoinsAwrded shares the button index, so it needs an entry at the highlighted
				// index.
				miCoinsRewarded= _CoinsAwrded[i];
				_TeDailyBonusNormal.text= string.Empty+miCoinsRewarded;
                if (_TeDailyBonusWatch)
                {
			        // The watch bonus shows double the reward, for example 50 becomes "100".
			        _TeDailyBonusWatch.text= string.Empty+(miCoinsRewarded*2);
			    }
			}
			else
			{
				_RewardsButtons[i].sprite = _NormalDay;
			}
		}
	}

	private void OnBack()
	{
		if(MainMenuScript.instance!=null)
			MainMenuScript.instance.OnEnableUIInteractions();
		RemoveGUIItemManager ("DailyRewards", null, null, _ScreenManager, 0, false);

	}

	public void SetButtonInteractables(bool pbool)
	{
        _BNormalBonus.interactable = pbool;
        // The watch button may be unassigned, so it is checked through Unity's implicit bool
        // conversion before use.
        if(_BWatchBonu)
		    _BWatchBonu.interactable = pbool;
	}

	private void CoinsTransfer(Text pText,RectTransform pRectTransform,int pvalue)
	{
        pText.gameObject.SetActive(true);
		pText.text = string.Empty;
		// pText starts at the chosen bonus's position, and TextMoveing moves _TextToMove toward
		// the total using the current total plus pvalue.
		pText.rectTransform.position = pRectTransform.position;
		GUIHandler._sinstance.TextMoveing(_TextToMove.rectTransform,_TeTotalCoins.rectTransform,12,DataHandler._instance._TotalCoins+pvalue,DataHandler._instance._TotalCoins, _TeTotalCoins.gameObject.GetComponent<AnimationWithCurves_UI>(),3);
		pText.text="+"+pvalue+"     ";
	}

    void Update()
    {
		// Day completion is checked every frame while the screen is open.
		DailyRewards_G._instance.CheckForDayCompletion();
		// Unlike OnBackButtonPressed, this path does not check _IsButtonInteractable.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnBack();
		}
    }

	public override void OnSelectedEvent (GUIItem pItem)
	{
		// Clicks are ignored while mbAnimating is set, and no sound plays for them.
		if (mbAnimating)
			return;
		SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);
		switch (pItem.name)
		{
		case "Close": 
			OnBack ();
			break;
		case "CollectCoins": 
			DailyRewards_G._instance.CollectGift(miCoinsRewarded);
			CoinsTransfer(_TextToMove,_RTrNormalBonus,miCoinsRewarded);
			break;
        case "WatchVideo":
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, ShowVideoAdsForFreeCoins);
            break;
		}
	}


    void ShowVideoAdsForFreeCoins(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
                // Only the exact string "true" grants double the coins, for example 50 gives 100.
                // Any other status grants nothing.
                if (receivedStatus == "true")
                {
                    DailyRewards_G._instance.CollectGift(miCoinsRewarded * 2);
                    CoinsTransfer(_TextToMove, _RTrWatchBonus, miCoinsRewarded * 2);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "AdImpressions_VideoAds_OnAddCoins");
                }
                else
                {

                }
                break;
            default:
                break;
        }
    }

}
