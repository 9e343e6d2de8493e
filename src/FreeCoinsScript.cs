/*
 * Runs a free-coins screen. Start registers the total-coins text, gives _TeTimer to BonusTimer as
 * its display, and enables the claim button only when no bonus time remains. "CollectCoins"
 * animates a +20 text from the timer toward the total, calls OnGiftCollected and disables
 * claiming. "Watch" requests a video ad whose callback animates +100 on success.
 * EnabledClaimButton lets other code re-enable claiming. Closing swaps this screen for
 * "MainMenu_Android".
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinsScript : GuiItemsManagerExtended
{
	public static FreeCoinsScript instance;

	public Text _TeTimer;
	public Text _TeTotalCoins;
	public Button _BClaimButton;
	public AnimationWithCurves_UI _CoinsText;
    public Text _TextBuy;
    public Sprite _DisableSprite;
    public Sprite _EnableSprite;
	public RectTransform _wideo;
	public RectTransform _Timer;
    public Selectable _SelWatchVideo;
    [SerializeField]
    GameObject _GoVideoImage;
    [SerializeField]
    GameObject _GowatchBtn;
    [SerializeField]
    float _fCointX;
    [SerializeField]
    float _fCoinBgX;
    [SerializeField]
    float _fCoinBtnX;
    [SerializeField]
    RectTransform _RTrCoinText;
    [SerializeField]
    RectTransform _RTrCoinBg;
    [SerializeField]
    RectTransform _RTrCoinBtn;
    [SerializeField]
    Text VideoConisText;

    Vector3 _V3RectCoin;
    Vector3 _V3RectCoinBg;
    Vector3 _V3RectCoinBtn;

	private FreeCoinsScript ()
	{
		instance = this;
	}

	void Start()
	{
		BeginEntry (null);
		GUIHandler._sinstance.AddTextToList(_TeTotalCoins);
		// _TeTimer is shared: BonusTimer writes to it, and ClaimButtonState also puts its own
		// message and font size into it.
		BonusTimer._instance._TeTimeDisplay=_TeTimer;

		// A remaining time above 0 disables claiming, and 0 or less enables it.
		if(BonusTimer._instance.mWaitForBonus._RemainingTime>0)
		{
			ClaimButtonState(false);
		}
		else
		{
			ClaimButtonState(true);
		}
		_TeTotalCoins.gameObject.GetComponent<AnimationWithCurves_UI>().StopAnimating();
        BuiltType();
	}

    private void BuiltType()
    {
        if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType==eEXTERNAL_Build_Type.CustomWithQuit)
        {
            if (_GoVideoImage != null)
                _GoVideoImage.SetActive(false);
            if (_GowatchBtn != null)
                _GowatchBtn.SetActive(false);
            if (VideoConisText != null)
                VideoConisText.enabled = false;
            // The coin text, background and button are moved only when all three are assigned.
            // Each gets its serialized x and keeps its y and z.
            if (_RTrCoinText != null && _RTrCoinBg != null && _RTrCoinBtn != null)
            {

                _V3RectCoin = _RTrCoinText.localPosition;
                _V3RectCoinBg = _RTrCoinBg.localPosition;
                _V3RectCoinBtn = _RTrCoinBtn.localPosition;

                _V3RectCoin.x = _fCointX;
                _V3RectCoinBg.x = _fCoinBgX;
                _V3RectCoinBtn.x = _fCoinBtnX;


                _RTrCoinText.localPosition = _V3RectCoin;
                _RTrCoinBg.localPosition = _V3RectCoinBg;
                _RTrCoinBtn.localPosition = _V3RectCoinBtn;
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

	void ClaimButtonState(bool mEnablestate)
	{
		if(mEnablestate)
		{
			// This toggles the Button component's enabled flag, not interactable, and swaps the
			// sprite. The timer text is set to size 24 when claiming is enabled and size 19 when
			// it is not.
			_BClaimButton.enabled = true;
			_BClaimButton.GetComponent<Image> ().sprite = _EnableSprite;
			SetClaimFontText(24,"Claim Coins");
		}
		else
		{
			_BClaimButton.enabled = false;
            _BClaimButton.GetComponent<Image>().sprite = _DisableSprite;
			SetClaimFontText(19,"Wait For Bonus");
		}

	}

	void SetClaimFontText(int mfontsize,string mText)
	{
		_TeTimer.fontSize = mfontsize;
		_TeTimer.text = mText;
	}

	public void EnabledClaimButton()
	{
		ClaimButtonState(true);
	}

	public override void OnSelectedEvent (GUIItem pItem)
	{
		if (mbAnimating)
			return;
		SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);
		switch (pItem.name) {
		case "CollectCoins":
			_TextBuy.gameObject.SetActive(true);
			_TextBuy.text=" ";
			// The +20 text starts at the timer's position and is driven toward the total with the
			// current total plus 20.
			_TextBuy.rectTransform.position=_Timer.position;
			GUIHandler._sinstance.TextMoveing(_TextBuy.rectTransform,_TeTotalCoins.rectTransform,12,DataHandler._instance._TotalCoins+20,DataHandler._instance._TotalCoins, _TeTotalCoins.gameObject.GetComponent<AnimationWithCurves_UI>(),3);
			_TextBuy.text="+20     ";
			BonusTimer._instance.OnGiftCollected();
			ClaimButtonState(false);
			break;
		case "Watch":
			DisableButtons();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, ShowVideoAdsForFreeCoins);
			// Buttons are re-enabled right after the request is sent, and the callback enables
			// them again.
			EnableButtons();
			break;
		case "Close":
			// Only this path checks _IsButtonInteractable, and OnBackButtonPressed checks it
			// before calling OnBack.
			if (_IsButtonInteractable)
			{
				OnBack();
			}
			break;
		}
	}
	
	private void Stopanimation()
	{
		_CoinsText.StopAnimating();
	}
	
	private void OnBack()
	{
		// The main screen manager removes "Free Coins" and loads "MainMenu_Android".
		ChangeScreen("Free Coins","MainMenu_Android",GUIHandler._sinstance._MainScreenManager);
	}
	
	private void ChangeScreen(string mRemovingScreen,string mLoadingScreen,ScreenManager mScreenmanager)
	{
		RemoveGUIItemManager(mRemovingScreen,mLoadingScreen,mScreenmanager,_ScreenManager,0,true);
	}

    void ShowVideoAdsForFreeCoins(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        Debug.Log ("ShowVideoAds()....."+"Data Received..."+receivedStatus);
        // Runs first for every request type and status. The failure branch calls it a second time.
        EnableButtons ();
        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
                // Only the exact string "true" triggers the +100 animation from _wideo, the scale
                // pulse on the total and the analytics event.
                if (receivedStatus == "true")
                {
                    _TextBuy.gameObject.SetActive(true);
                    _TextBuy.text = " ";
                    _TextBuy.rectTransform.position = _wideo.position;
                    GUIHandler._sinstance.TextMoveing(_TextBuy.rectTransform, _TeTotalCoins.rectTransform, 12, DataHandler._instance._TotalCoins + 100, DataHandler._instance._TotalCoins, _TeTotalCoins.gameObject.GetComponent<AnimationWithCurves_UI>(), 2);
                    _TextBuy.text = "+100      ";
                    GUIHandler._sinstance.PlayScaleAnimation(_TeTotalCoins.gameObject);
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "AdImpressions_VideoAds_OnAddCoins");
                }
                else
                {
                    EnableButtons();
                }
                break;
            default:
                break;
        }


    }


    void DisableButtons()
    {
		Debug.Log ("DisableButtons");
		// SetEnable comes from the base class, and this call turns the screen's buttons off while
		// the ad request is sent.
		SetEnable(false);
    }

    void EnableButtons()
    {
		Debug.Log ("EnableButtons");
		SetEnable(true);
    }
}
