/*
 * Drives the revive screen shown after a game ends. The player can continue by paying
 * _iReviveCoins or by watching a video ad, or close it to go to game over. Either revive path ends
 * in OnBuyClicked, which restarts play in the Revive state with 2 extra balls in Arcade or 10
 * extra time in other modes. A paid revive doubles the next price. An ad revive sets
 * DataHandler._LoadingReviveScreen to 1, which Awake reads on a later revive screen to tint and
 * disable the watch option.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class Revive : GuiItemsManagerExtended {

public Text _TeArcadeLeftText,_TeArcadeRightText,_TeTimeLeftText,_TeTimeRightText;
public Text _TeCoins;
public Text _TeBuyCoins;
public Image _WatchVideoImg;
public Button _BuWatchVideo;
public Text _TeWatchVideo;
public Color mColor;
[SerializeField]
private RectTransform _RTrCoinBg;
[SerializeField]
private RectTransform _RTrCoinText;
[SerializeField]
private RectTransform _RTrCoinTimeModeText;
[SerializeField]
private RectTransform _RtrCoinButton;
[SerializeField]
private Button _AddCoinsBtn;
[SerializeField]
private GameObject _GoVideoBg;
[SerializeField]
private GameObject _GoVideoBtn;
[SerializeField]
private GameObject _GovideoText;
[SerializeField]
private GameObject _GoVideoTimeModeText;
[SerializeField]
private Sprite _CoinBgImage;

[SerializeField]
private float _fCoinTextXpos,_fCoinBtnXPos,_fCoinBgXpos;
private Vector3 _V3CoinText;
private Vector3 _V3CoinBg;
private Vector3 _V3CoinBtn;
private bool mIsWatchvideo;

private void Awake()
{
	// After an ad revive, the watch button and both right-hand texts take mColor, in each
	// GUIAnimator state as well as on the graphics, and the button becomes non-interactive.
	if(DataHandler._instance._LoadingReviveScreen == 1)
	{
		for (int i = 0; i < _BuWatchVideo.gameObject.GetComponent<GUIAnimator>()._GUIAnimationState.Length; i++) 
		{
			_BuWatchVideo.gameObject.GetComponent<GUIAnimator>()._GUIAnimationState[i]._Color = mColor;
		}
		_BuWatchVideo.interactable = false;
		_WatchVideoImg.color= mColor;
		_TeWatchVideo.color = mColor;
		
		for (int i = 0; i < _TeArcadeRightText.gameObject.GetComponent<GUIAnimator>()._GUIAnimationState.Length; i++) 
		{
			_TeArcadeRightText.gameObject.GetComponent<GUIAnimator>()._GUIAnimationState[i]._Color = mColor;
		}
		for (int i = 0; i < _TeTimeRightText.gameObject.GetComponent<GUIAnimator>()._GUIAnimationState.Length; i++) 
		{
			_TeTimeRightText.gameObject.GetComponent<GUIAnimator>()._GUIAnimationState[i]._Color = mColor;
		}
	}
}

[SerializeField]
private void BuiltType ()
{
	// Custom builds swap the coin background sprite, hide the add-coin and video controls, and
	// move the coin elements to the serialized x positions.
	if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit)
	{
		if(_RTrCoinBg != null)
		{
			_RTrCoinBg.GetComponent<Image>().sprite = _CoinBgImage;
		}
		if(_AddCoinsBtn != null)
		{
			_AddCoinsBtn.image.enabled = false;
		}
		if(_GoVideoBg != null)
		{
			_GoVideoBg.SetActive(false);
		}
		if(_GoVideoBtn != null)
		{
			_GoVideoBtn.SetActive(false);
		}
	
	// Arcade hides the video text and moves the arcade coin text. Other modes do the same with the
	// time-mode pair.
	if(BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade)	{
		
		if(_GovideoText != null)
		{
			_GovideoText.SetActive(false);
		}
		
		if(_RTrCoinText != null)
		{
			// localPosition returns a Vector3 copy, so it is read, its x is changed, and it is
			// assigned back.
			_V3CoinText = _RTrCoinText.localPosition;
			_V3CoinText.x =_fCoinTextXpos;
			_RTrCoinText.localPosition = _V3CoinText;
		}
	}
	else
	{
		if(_GoVideoTimeModeText != null)
		{
			_GoVideoTimeModeText.SetActive(false);
		}
		
		if(_RTrCoinTimeModeText != null)
		{
			_V3CoinText = _RTrCoinTimeModeText.localPosition;
			_V3CoinText.x =_fCoinTextXpos;
			_RTrCoinTimeModeText.localPosition = _V3CoinText;
		}
	}
		
	// These two transforms are moved with no null check, only inside the custom-build branch.
	_V3CoinBg = _RTrCoinBg.localPosition;
	_V3CoinBtn = _RtrCoinButton.localPosition;
	_V3CoinBtn.x =_fCoinBtnXPos;
	_V3CoinBg.x = _fCoinBgXpos;
	_RTrCoinBg.localPosition = _V3CoinBg ; 
	_RtrCoinButton.localPosition = _V3CoinBtn;
	
	}
}

// Use this for initialization
private void Start ()
{
	BeginEntry(null);
	PlayerHandler._sinstance.StartSuccessSadAnimation(false,ePlayerState.Idle,eGameState.None);	
	BuiltType();
	// Only the label pair for the current game mode stays visible.
	if(BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade)
	{
		_TeTimeLeftText.enabled = false;
		_TeTimeRightText.enabled = false;
	}
	else
	{
		_TeArcadeLeftText.enabled = false;
		_TeArcadeRightText.enabled = false;
	}
	GUIHandler._sinstance.AddTextToList(_TeCoins);
	// Example: a price of 50 shows "50 Coins".
	_TeBuyCoins.text = DataHandler._instance._iReviveCoins+" Coins";
}
	
public override void OnBackButtonPressed()
{
	if(_IsButtonInteractable)
	{
		OnBack();
	}
}

private void OnBack()
{
	GUIHandler._sinstance.OnGameOver(this);
}

public override void OnSelectedEvent(GUIItem pItem)
{	if(mbAnimating)
		return;
	SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);
      switch(pItem.name)
      {
		case "Buy":
		{
			// Example: 120 coins against a price of 50 leaves 70 coins.
			if(DataHandler._instance._TotalCoins>=DataHandler._instance._iReviveCoins)//If coin is >= the required value
			{
				DataHandler._instance._TotalCoins-=DataHandler._instance._iReviveCoins;
				// The price doubles after each paid revive, 50 then 100 then 200, and the label is
				// set only in Start.
				DataHandler._instance._iReviveCoins *=2;
				OnBuyClicked();
			}
			else
			{//If not Open Coin
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit)
				{//Open No Coin Popup In retail/ Custom
					RemoveGUIItemManager("null","NoCoinPopup",GUIHandler._sinstance._PopupScreenManager,0,false);
				}//Else Redirect to Store
				else
				{
					GoToCoinStore();
				}
			}
			
		break;
		}
		case "Watch":
		{
			// The result arrives later in ShowVideoAdsForRevive.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty,ShowVideoAdsForRevive);
		break;
		}
		case "Close":
		{
			OnBack();
		break;
		}
		case "Coin":
		{
			GoToCoinStore();
		break;
		}
      }
}
	
private void LoadScreen(string mRemovingScreen,string mLoadingScreen,ScreenManager mScreenmanager)
{
	RemoveGUIItemManager(mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, 0, true);
}
	
private void GoToCoinStore()
{
	// Records "Revive" as the previous screen before swapping to Coins and setting FromRevive.
	GUIHandler._sinstance._StrPrevScreenname = "Revive";
	RemoveGUIItemManager("Revive","Coins",GUIHandler._sinstance._SubScreenManager, _ScreenManager, 0);
	GUIHandler._sinstance._iScreenState = (int)eScreenState.FromRevive;
}

public void OnBuyClicked()
{//Revive in gameplay
	// Restarts the game, clears side-control velocity and marks the state as Revive. It then adds
	// the mode's bonus and returns to the Gameplay screen.
	BBGameManager.sInstance.OnStartGame();
	BBSideControlHandler.sinstance.ResetVelocity();
	BBGameManager.sInstance._eGameState = eGameState.Revive;
	if(BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade)
	{
		GameModeHandler._instance.AddBalls(2);
	}
	else
	{
		GameModeHandler._instance.AddTime(10);
	}
	RemoveGUIItemManager("Revive","Gameplay",GUIHandler._sinstance._MainScreenManager, _ScreenManager, 0);
}
	
private void ShowVideoAdsForRevive(eEXTERNAL_REQ_TYPE reqType,string requestedId ,string receivedStatus)
{
	Debug.Log("ShowVideoAds().....Data Received..."+receivedStatus);
	switch(reqType)
	{
		case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
		{
		if(receivedStatus == "true")
		{
			// Sets the flag for Awake on the next revive screen, then revives exactly like a paid
			// buy but without spending coins.
			DataHandler._instance._LoadingReviveScreen = 1;
			OnBuyClicked();
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "AdImpressions_VideoAds_OnExtraLife", null);
			
		}
		break;
		}
	}
}
}
