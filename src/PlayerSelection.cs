/*
 * Drives the player shop screen, where the player unlocks players with coins, a video ad or an
 * unlock-all purchase and selects one. ChangePlayerAnimation plays "Tap" on the chosen index and
 * then calls PlayerBuyDetails. PlayerBuyDetails rebuilds the PlayerPrefs keys ("Player"+index for
 * ownership, "Use"+index for remaining uses) and sets every button and text. Buy unlocks or
 * selects directly. Ad and store requests go through ExternalInterfaceHandler and come back
 * asynchronously in InAppPurchase. Purchasedtext depends on mUsesString, which PlayerBuyDetails
 * builds for the current index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerSelection : GuiItemsManagerExtended {

public static PlayerSelection _instance;
public Text _TeCoins;
public Text _TePlayerDetails;
public Text _TeCost;
public Text _TeBuyTextChange;
public int _iNumberOfPlayers = 5;
public List<Animation> _PlayerAnimation = new List<Animation>();
public int _iPlayerIndex;
public List<PlayerBuyInfo> _PlayerInfo = new List<PlayerBuyInfo>();
public Button _BBuyButton;
public Button _BuWatchVideo;
public Button _BuUnlockAll;
private Color mColor;
public Image _Watch;
public Image _VideoSymbl;
public Image _ImgUnlock;
public Text _OrText;
public Text _WatchText;
public Text _TeUnlock;
public Text _CostText;
private string mPlayerString="Player";
private string mUsesString;
[SerializeField]
private GameObject _GOWatchVideoBtn;
[SerializeField]
private GameObject _GOUnlockAllBtn;
[SerializeField]
private GameObject _ORBtn;
[SerializeField]
private Button _AddCoinBtn;

private PlayerSelection()
{
	_instance = this;
}

//called from aniamtion exit
public void OnExitAnimationCompeted()
{
	// Clears the reference that Start registers, so code checking ObjectCollection no longer sees
	// this page.
	ObjectCollection.instance._PlayerSelectionScript = null;
}

// Use this for initialization
private void Start ()
{
	BeginEntry(null);
	BuiltType();
	// A value of 1 means every player is already unlocked, so the unlock-all image, button and
	// texts are hidden.
	if(DataHandler._instance._UnlockAllPlayers == 1)
	{
		_ImgUnlock.enabled = false;
		_BuUnlockAll.interactable = false;
		_TeUnlock.enabled = false;
		_CostText.enabled = false;
	}
	ObjectCollection.instance._PlayerSelectionScript = this;//Used to check if this animation page is present
	PlayerHandler._sinstance.PlayerUsage();//To get uses from the player pref
	GUIHandler._sinstance.AddTextToList(_TeCoins);
	// When the object sits under a Canvas, that canvas renders through the shared UI camera.
	if(gameObject.GetComponentInParent<Canvas>())
	{
		gameObject.GetComponentInParent<Canvas>().worldCamera = ObjectCollection.instance._UICamera;
	}
	//For selected player animation
	ChangePlayerAnimation(_iPlayerIndex);
}

private void BuiltType ()
{
	// Custom and CustomWithQuit builds hide the ad, unlock-all and add-coin controls. Each
	// reference is null-checked because these serialized fields may be left unassigned.
	if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit)
	{
		if(_ORBtn != null)
		{
			_ORBtn.SetActive(false);
		}
		if(_GOWatchVideoBtn != null)
		{
			_GOWatchVideoBtn.SetActive(false);
		}
		if(_AddCoinBtn != null)
		{
			_AddCoinBtn.image.enabled = false;
		}
		if(_GOUnlockAllBtn != null)
		{
			_GOUnlockAllBtn.SetActive(false);
		}
	}
}

private void DisableButtons()
{
	SetEnable(false);	
}

private void EnableButtons()
{
	SetEnable(true);	
}

public override void OnBackButtonPressed()
{//Back Key
	if(_IsButtonInteractable)
	{
		OnBack();
	}
}

/// <summary>
/// Drops the page reference first, then swaps "PlayerShop" for the form name GUIHandler holds in
/// _StrPlayerLoadedForm.
/// </summary>
private void OnBack()
{
	OnExitAnimationCompeted();
	LoadScreen("PlayerShop",GUIHandler._sinstance._StrPlayerLoadedForm,GUIHandler._sinstance._SubScreenManager);	
}

public override void OnSelectedEvent(GUIItem pItem)
{
	// Taps are ignored while the screen is animating.
	if(mbAnimating)
		return;
	SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);
      switch(pItem.name)
    {
	case "Buy" :	
	{
		// The key is "Player" plus the index, e.g. index 3 gives "Player3". A nonzero value means
		// owned.
		mPlayerString= "Player";
		mPlayerString+=_iPlayerIndex;
		if(PlayerPrefs.GetInt(mPlayerString)!=0)//If player is already purchased
		{
			PlayerLockSystem();
			PlayerHandler._sinstance.PlayerUsage();
			DataHandler._instance.UpdatePlayerTexture();
		}
		else
		{
			// Example: 500 coins and a price of 300 unlock the player, leaving 200 coins and
			// granting _UsageDetails uses.
			if(DataHandler._instance._TotalCoins >= _PlayerInfo[_iPlayerIndex]._RequiredCoins)//If coin is >= the required value
			{
				PlayerLockSystem();
				PlayerPrefs.SetInt(mPlayerString,1);//Setting pref value to unlock
				DataHandler._instance._TotalCoins -= _PlayerInfo[_iPlayerIndex]._RequiredCoins;
				PlayerHandler._sinstance.SetUsage(_iPlayerIndex, _PlayerInfo[_iPlayerIndex]._UsageDetails);
				PlayerHandler._sinstance.PlayerUsage();
				DataHandler._instance.UpdatePlayerTexture();
	
			}
			else
			{//If not Open Coin
				if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit)
				{//Open No Coin Popup In retail/ Custom
					RemoveGUIItemManager("null", "NoCoinPopup", GUIHandler._sinstance._PopupScreenManager, _ScreenManager, 0, false);
				}//Else Redirect to Store
				else
				{
					RedirectToCoinStore();//to redirect to coin store
				}
				// Returning here skips DisplaySelectText, so the button keeps its price label.
				return;
			}
		}
		DisplaySelectText();//For displaying Change of Text  for certain player like Select/Selected
		break;
	}	
	case "Watch":
	{
		// The ad result arrives later in InAppPurchase. Only a "true" status grants the player.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads,string.Empty, InAppPurchase);
		break;
	}
	case "Back":
	{
		OnBack();
		break;
	}
	case "Coin":
	{
		RedirectToCoinStore();
		break;
	}
	case "UnlockAll":
	{
		// Request id "2" matches the unlock-all case in InAppPurchase.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"2", InAppPurchase);
		break;
	}
	case "Restore":
	{
		// Keeps the app updating while unfocused. Buttons stay disabled and the loading screen
		// stays up until InAppPurchase undoes both.
		Application.runInBackground = true;
		DisableButtons();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.StartLoadingScreen,string.Empty, null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumableRestore,string.Empty, InAppPurchase);
		break;
	}	
	}
}

/// <summary>
/// Grants the current player without spending coins. An owned player is only selected, and an
/// unowned one is flagged and given its usage count.
/// </summary>
private void WatchVideo()
{
	mPlayerString= "Player";
	mPlayerString+=_iPlayerIndex;
	
	if(PlayerPrefs.GetInt(mPlayerString)!=0)
	{
		PlayerLockSystem();	
		PlayerHandler._sinstance.PlayerUsage();
	}
	else
	{
		PlayerLockSystem();
		PlayerPrefs.SetInt(mPlayerString,1);
		PlayerHandler._sinstance.SetUsage(_iPlayerIndex, _PlayerInfo[_iPlayerIndex]._UsageDetails);
		PlayerHandler._sinstance.PlayerUsage();
	}
	DisplaySelectText();
}

private void InAppPurchase(eEXTERNAL_REQ_TYPE reqType,string requestedId ,string receivedStatus)
{
	// Every callback, whatever its type or status, re-enables buttons and stops the loading
	// screen. InAppNonConsumableRestore replies reach only the default branch, so this is all they
	// do.
	EnableButtons();
	ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.StopLoadingScreen,string.Empty, null);
	switch(reqType)
	{
	case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
	{
		if(receivedStatus == "true")
		{
			WatchVideo();
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "AdImpressions_VideoAds_OnUnlockPlayer", null);
		}
		break;
	}
	case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
	{
		//requestedId = 1 AdRemoval, requestedId = 2 Unlock All Players
		if(receivedStatus == "true")
		{
			switch(requestedId)
			{
				case "1":PlayerPrefs.SetInt("AdssRemoved",1);break;
           		// Unlock-all hides its own controls and then refreshes the details, so
           		// Purchasedtext can show "Unlocked".
           		case "2":DataHandler._instance.InAppUnlockPlayers();//SUnlocking players
					mColor.a = 0;
					_ImgUnlock.enabled = false;
					_BuUnlockAll.interactable = false;
					_TeUnlock.enabled = false;
					_CostText.enabled = false;
					PlayerBuyDetails();
					break;
           		case "3": DataHandler._instance.InAppUnlockBalls();break;
			}
		}
		break;
	}
	default:
	{
		break;
	}
	}
}

private void LoadScreen(string mRemovingScreen,string mLoadingScreen,ScreenManager mScreenmanager)
{
	RemoveGUIItemManager(mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, 0);
}
/// <summary>
/// Drops the page reference, opens the Coins screen, and records the source screen and state in
/// GUIHandler.
/// </summary>
private void RedirectToCoinStore()
{//for coin clicking
	OnExitAnimationCompeted();//To remove strong reference for player animation
	LoadScreen("PlayerShop", "Coins", GUIHandler._sinstance._SubScreenManager);
	GUIHandler._sinstance._StrPrevScreenname = "PlayerShop";
	GUIHandler._sinstance._iScreenState = (int)eScreenState.FromPlayerShop;
}
	
/// <summary>
/// Makes the current index the selected player in PlayerHandler and DataHandler.
/// ChangePlayerAnimation also re-runs PlayerBuyDetails here.
/// </summary>
private void PlayerLockSystem()
{
	ChangePlayer(_iPlayerIndex);
	ChangePlayerAnimation(_iPlayerIndex);
	DataHandler._instance.PlayerNumber = _iPlayerIndex;
}

public void ChangePlayer(int pvalue)
{
PlayerHandler._sinstance._SelectedPlayerNumber = pvalue;
PlayerHandler._sinstance.SetPlayer(pvalue);
}

//To Play Animation in for Player
public void ChangePlayerAnimation(int pvalue)//Change from  Player Idle Animation To Player Tap Animation OF BBplayer
{
	// Example: pvalue 2 with five animations plays "Tap" on index 2 and "Idle" on 0, 1, 3 and 4.
	// An out-of-range pvalue leaves every animation Idle.
	for (int index = 0; index < _PlayerAnimation.Count; index++)
	{
		if(index == pvalue)
		{
			_PlayerAnimation[index].Play("Tap");
		}
		else
		{
			_PlayerAnimation[index].Play("Idle");
		}
	}
	PlayerBuyDetails();
}

//Text to display Selected/Select
private void DisplaySelectText( )
{
	// Marks the shown player as chosen: the buy button is greyed and labelled "Selected", the ad
	// controls are hidden, and Purchasedtext fills the cost line.
	_BBuyButton.interactable = false;
	_TeBuyTextChange.text = "Selected";
	_BuWatchVideo.interactable = false;
	_Watch.enabled = false;
	_VideoSymbl.enabled = false;
	_WatchText.enabled = false;
	_OrText.enabled = false;
	Purchasedtext();
}

//To display coin or free bases on whether it is purchase by coin or not
private void Purchasedtext()
{
	// Branch order matters. A non-default player without unlock-all always shows remaining uses
	// from the "Use"+index pref, e.g. "Use3". With unlock-all, the selected player shows a blank
	// and others show "Unlocked". Index 0 without unlock-all shows "FREE".
	if(_iPlayerIndex != 0 && DataHandler._instance._UnlockAllPlayers == 0)
	{
			_TeCost.text = PlayerPrefs.GetInt(mUsesString) + "   Use Remaining ";
	}
	else if(PlayerHandler._sinstance._SelectedPlayerNumber == _iPlayerIndex && DataHandler._instance._UnlockAllPlayers == 1)
	{
		_TeCost.text = " ";
	}
	else if(DataHandler._instance._UnlockAllPlayers == 1)
	{
		_TeCost.text = "Unlocked";
	}
	else
	{
		_TeCost.text = "FREE";
	}
}

//Details for player
//Is call upon animaton for each player
private void PlayerBuyDetails()
{
	mPlayerString = "Player";
	mPlayerString+=_iPlayerIndex;
	mUsesString = "Use";
	mUsesString+=_iPlayerIndex;
	PlayerHandler._sinstance.PlayerUsage();
	// Resets every control to visible and active. The branches below then turn off what does not
	// apply.
	_OrText.enabled = true;
	_WatchText.enabled = true;
	_Watch.enabled = true;
	_BuWatchVideo.interactable = true;
	_VideoSymbl.enabled = true;
	_BBuyButton.interactable = true;
	_BBuyButton.gameObject.SetActive(true);

	if(PlayerPrefs.GetInt(mPlayerString) == 0)//pref value depend hte purchased status of player
	{
		if(_iPlayerIndex == 0)//default player
		{
		// The flag is written before PlayerLockSystem. When that call re-enters PlayerBuyDetails,
		// the pref is already 1, so it takes the selected branch instead of recursing again.
		PlayerPrefs.SetInt(mPlayerString, 1);
			DisplaySelectText();
			PlayerLockSystem();
		}
		else
		{
			_OrText.enabled = true;
			_WatchText.enabled = true;
			_Watch.enabled = true;
			_BuWatchVideo.interactable = true;
			_VideoSymbl.enabled = true;
			_BBuyButton.interactable = true;
			// The price shown is the _RequiredCoins value checked on Buy.
			_TeBuyTextChange.text = _PlayerInfo[_iPlayerIndex]._RequiredCoins + " Coins";
			// Shows the uses an unlock grants, e.g. "Get  5   Use  ".
			_TeCost.text = "Get  " +(_PlayerInfo[_iPlayerIndex]._UsageDetails)  +"   Use  ";
		}
	}
	else if(PlayerHandler._sinstance._SelectedPlayerNumber == _iPlayerIndex)
	{
		DisplaySelectText();
	}
	else
	{
		// The player is owned but not selected: the ad controls are hidden and the button offers
		// "Select".
		_Watch.enabled = false;
		_BuWatchVideo.interactable = false;
		_VideoSymbl.enabled = false;
		_WatchText.enabled = false;
		_OrText.enabled = false;
		_BBuyButton.interactable = true;
		_TeBuyTextChange.text = "Select";
		Purchasedtext();
	}
	_TePlayerDetails.text = " " + _PlayerInfo[_iPlayerIndex]._PlayerDetails;
	// Index 4 overrides whichever branch ran: the cost and the buy and ad controls are hidden,
	// leaving only the details text.
	if(_iPlayerIndex == 4)
	{
		_TeCost.text = string.Empty;
		_TePlayerDetails.text = " " + _PlayerInfo[_iPlayerIndex]._PlayerDetails;
		_BBuyButton.gameObject.SetActive(false);
		_Watch.enabled = false;
		_BuWatchVideo.interactable = false;
		_VideoSymbl.enabled = false;
		_WatchText.enabled = false;
		_OrText.enabled = false;
		
		return;
	}
}
}
