/*
 * Drives the ball shop screen, where each ball's ownership is a PlayerPrefs flag under "Ball" plus
 * its index and AlreadyBuy redraws the shadow, price and button labels for the ball being shown.
 * Button presses arrive in OnSelectedEvent, which selects an owned ball, spends coins to buy one,
 * or sends ad, unlock-all or restore requests to ExternalInterfaceHandler. Those requests answer
 * through InAppPurchase, which re-enables input and applies the result, for example granting the
 * ball through WatchVideo. Start registers the screen in ObjectCollection, and
 * OnExitAnimationCompeted clears that before OnBack or RedirectToCoinStore switch screens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class BallSelection : GuiItemsManagerExtended
{
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed instance.
	/// </summary>
	public static BallSelection _instance;

	public Text _TeCoins;
	public Text _TeBallValue;
	public Text _TeBuyTextChange;
	public Text _TeBallDetails;

	string mBallStr = "Ball";
	/// <summary>
	/// PlayerPrefs key for the remaining-use count; it is built in AlreadyBuy and read by
	/// Purchasedtext.
	/// </summary>
	string mballuseString;

	/// <summary>
	/// Index of the ball being shown; it indexes _BallInfo and forms the PlayerPrefs keys, so it
	/// must stay below _BallInfo.Count.
	/// </summary>
	public int _iPlayerIndex;
	public int _iNumberOfBalls;

	/// <summary>
	/// One entry per ball, at the same indices as _GoShadow and _BallsRotation.
	/// </summary>
	public List<BallBuyInfo> _BallInfo = new List<BallBuyInfo>();

	public List<GameObject> _GoShadow;
	public List<BallsRotationScript> _BallsRotation;

	public Button _BBuyButton;
	public Button _BuWatchVideo;
	public Button _BuUnlockall;
	public Image _ImgWatch;
	public Image _ImgWatchSymb;
	public Image _ImgUnlock;
	public Text _TeOr;
	public Text _TeWatch;
	public Text _TeUnlockAll;
	Color mcolor;

	// For Compatability
	[SerializeField]
	private GameObject _GOWatchVideoBtn;
	[SerializeField]
	private GameObject _GOUnlockAllBtn;
	[SerializeField]
	private GameObject _ORBtn;
	[SerializeField]
	private Button _AddCoinBtn;
	[SerializeField]
	public Text _CostText;
	BallSelection ()
	{
		_instance = this;
	}

	public void OnExitAnimationCompeted ()

	{
		
		// Undoes the registration made in Start; OnBack and RedirectToCoinStore call this before
		// switching screens.
		ObjectCollection.instance._BallSelectionScript = null;

	
	}
		
// To check the Build Type
	void BuiltType(){
		// Custom and CustomWithQuit builds hide the OR, watch-video and unlock-all objects and the
		// add-coin image; each one is null-checked because these serialized fields may be left
		// unassigned.
		if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit) {

			if (_ORBtn != null) {
				_ORBtn.SetActive(false);
			}

			if (_GOWatchVideoBtn != null) {
				_GOWatchVideoBtn.SetActive (false);
			}

			if (_AddCoinBtn  != null) {
				_AddCoinBtn.image.enabled = false;
			}

			if (_GOUnlockAllBtn  != null) {
				_GOUnlockAllBtn.SetActive (false);
			}
		} 
	}

	// Use this for initialization
	void Start () {

		mcolor = _ImgUnlock.color;

		BeginEntry ( null );
		BuiltType ();

		// When every ball is already unlocked, the unlock-all image, button, label and cost text
		// are turned off on entry.
		if(DataHandler._instance._UnlockAllBalls ==1)
		{
			_ImgUnlock.enabled = false;
			_BuUnlockall.interactable = false;
			_TeUnlockAll.enabled = false;
			_CostText.enabled = false;
			}

		ObjectCollection.instance._BallSelectionScript = this;
		GUIHandler._sinstance.AddTextToList ( _TeCoins );

	}

	void DisableButtons (){
		SetEnable ( false );
	}

	void EnableButtons (){
		SetEnable ( true );
	}

	//Back Button Plugin
	public override void OnBackButtonPressed ()
	{
		// Ignored while the screen's buttons are disabled, for example while a restore is pending.
		if(_IsButtonInteractable)
			OnBack ();
	}

	void OnBack ()
	{
		OnExitAnimationCompeted ();
		LoadScreens ( "BallsSelection", GUIHandler._sinstance._StrPlayerLoadedForm, GUIHandler._sinstance._SubScreenManager );
	}

	//On Button Pressed
	public override void OnSelectedEvent ( GUIItem pItem)
	{
		// Presses are dropped while mbAnimating is set, and nothing runs without a _ScreenManager.
		if ( mbAnimating )
			return;
		if ( _ScreenManager != null )
		{
			base.OnSelectedEvent ( pItem );
			SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);
			switch ( pItem.name)
			{
			case "Buy":
				// The key is rebuilt on each press, so index 3 gives "Ball3"; a stored 1 means the
				// ball is owned.
				mBallStr = "Ball";
				mBallStr +=_iPlayerIndex;
				if(PlayerPrefs.GetInt (mBallStr) == 1 )
				{
					DataHandler._instance.BallNumber = _iPlayerIndex;
					PlayerHandler._sinstance.SetBallMaterial ();
					PlayerHandler._sinstance.BallUsage ();
					DataHandler._instance.UpdateBalls ();
				}
				else
				{
					// Worked case: 500 coins and a price of 300 leaves 200, marks the ball owned
					// and stores its usage count through SetBallUsage before BallUsage runs.
					if( DataHandler._instance._TotalCoins >= _BallInfo[_iPlayerIndex]._RequiredCoins)
					{
						DataHandler._instance.BallNumber = _iPlayerIndex;
						PlayerPrefs.SetInt (mBallStr , 1);
						PlayerHandler._sinstance.SetBallMaterial ();
						DataHandler._instance._TotalCoins -= _BallInfo[_iPlayerIndex]._RequiredCoins;
						PlayerHandler._sinstance.SetBallUsage (_iPlayerIndex, _BallInfo[_iPlayerIndex]._UsageDetails);
						PlayerHandler._sinstance.BallUsage ();
						DataHandler._instance.UpdateBalls();
					}
					else
					{
						// With too few coins, custom builds show the no-coin popup and other
						// builds go to the coin store; both paths return, so the ball is not shown
						// as selected and no achievement is granted.
						if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit)
						{
							LoadScreens("null","NoCoinPopup",GUIHandler._sinstance._PopupScreenManager);
							return;

							
						}
						RedirectToCoinStore ();
						return;
					}
				}
				// Reached only after selecting an owned ball or completing a coin purchase.
				DisplaySelectText ();
				AcheivementsManager.instance.AcheivementUnlocking (7);

				break;
			case "Watch":

				// The ad result arrives later in InAppPurchase, which grants the ball through
				// WatchVideo; the UpdateBalls call below runs at once, before that result comes
				// back.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, InAppPurchase);

				DataHandler._instance.UpdateBalls ();
				break;
			case "Back":
				OnBack ();
				break;
			case "Coin":
				RedirectToCoinStore ();
				break;
			case "UnlockAll":
				// Requests non-consumable product "3", which InAppPurchase handles by unlocking
				// all balls.
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", InAppPurchase);
				break;
			case "Restore":
			                // Input stays disabled and the loading screen stays up until
			                // InAppPurchase re-enables the buttons and stops it.
			                Application.runInBackground = true;

				DisableButtons ();
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.StartLoadingScreen, string.Empty, null);
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InAppNonConsumableRestore, string.Empty, InAppPurchase);
				break;
			}
		}
	}

	//To Use a Ball From Watching the Video
	void WatchVideo ()
	{
		// Grants the shown ball after a rewarded video with the same steps as a coin purchase but
		// without charging coins; BallNumber is set before the owned check, so both branches
		// select it.
		mBallStr = "Ball";
		DataHandler._instance.BallNumber = _iPlayerIndex;
		mBallStr +=_iPlayerIndex;
		if(PlayerPrefs.GetInt (mBallStr) == 1 )
		{
			PlayerHandler._sinstance.SetBallMaterial ();
			PlayerHandler._sinstance.BallUsage ();
		}
		else
		{
			PlayerPrefs.SetInt (mBallStr , 1);
			PlayerHandler._sinstance.SetBallMaterial ();
			PlayerHandler._sinstance.SetBallUsage (_iPlayerIndex, _BallInfo[_iPlayerIndex]._UsageDetails);
			PlayerHandler._sinstance.BallUsage ();
		}

		DisplaySelectText ();
		AcheivementsManager.instance.AcheivementUnlocking (7);
	}

	void LoadScreens ( string mRemovingScreen, string mLoadingScreen, ScreenManager mScreenmanager )
	{
		RemoveGUIItemManager ( mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, 0, false );
	}

	//To Set All the UnActive Shadows
	void SetShadowState (int mivalue)
	{
		int i;
		// The loop runs to _BallInfo.Count, so _GoShadow and _BallsRotation need at least that
		// many entries; only the ball at mivalue keeps its shadow and rotation, and an
		// out-of-range value turns all of them off.
		for(i=0; i<_BallInfo.Count; i++)
		{
			if( i == mivalue )
			{
				_GoShadow[i].SetActive ( true );
				_BallsRotation[i].enabled = true;
			}
			else
			{
				_GoShadow[i].SetActive ( false );
				_BallsRotation[i].enabled = false;
			}
		}
	}

	// To View Ball Is Selected

	void DisplaySelectText ()
	{
		
		// Locks the buy and watch buttons and hides the watch visuals for the ball that is already
		// in use.
		_BBuyButton.interactable = false;
		_BuWatchVideo.interactable = false;
		_TeBuyTextChange.text = "Selected";

		_ImgWatch.enabled		= false;
		_ImgWatchSymb.enabled	= false;
		_TeOr.enabled	= false;
		_TeWatch.enabled = false;

		Purchasedtext();

	}

	//To View Ball Is Already Purchased
	void Purchasedtext(){
		// A non-default ball without unlock-all shows its remaining uses from mballuseString, so a
		// stored 4 gives "4   Use Remaining ". With unlock-all, the selected ball shows a blank
		// and any other ball shows "Unlocked". Ball 0 without unlock-all shows "FREE".
		if(_iPlayerIndex != 0 && DataHandler._instance._UnlockAllBalls == 0 ){
			_TeBallValue.text = PlayerPrefs.GetInt(mballuseString) + "   Use Remaining ";}
		else if(DataHandler._instance.BallNumber == _iPlayerIndex && DataHandler._instance._UnlockAllBalls == 1 ){_TeBallValue.text = " "; }
		else if(DataHandler._instance._UnlockAllBalls == 1 ){_TeBallValue.text = "Unlocked";}
		else _TeBallValue.text = "FREE";
	}

	// Redirect To Coin Store
	void RedirectToCoinStore ()
	{	
		OnExitAnimationCompeted ();
		LoadScreens ( "BallsSelection", "Coins", GUIHandler._sinstance._SubScreenManager );
		// Screen state 2 and this previous-screen name make CoinsShopCanvas.OnBack come back here
		// through the sub screen manager.
		GUIHandler._sinstance._iScreenState = 2;
		GUIHandler._sinstance._StrPrevScreenname = "BallsSelection";
	}

	// Enable Watch
	void EnableWatch (bool pbool)
	{
		_ImgWatch.enabled		= pbool;
		_BuWatchVideo.interactable = pbool;
		_ImgWatchSymb.enabled	= pbool;
		_TeOr.enabled			= pbool;
		_TeWatch.enabled		= pbool;
	}
	
	// Bottom Regarding the Ball is Bought
	public void AlreadyBuy (int pvalue)
	{
		// Shows only this ball's shadow and rotation, then chooses one of four states from the
		// ball's owned flag and whether it is the current ball.
		SetShadowState ( pvalue );
		_TeBallDetails.text = "" + _BallInfo[pvalue]._BallDetails;
		mBallStr = "Ball";
		mBallStr +=pvalue;
		mballuseString = "BallUse";
		mballuseString += _iPlayerIndex;
		if(PlayerPrefs.GetInt (mBallStr) == 0 )
			{
				// Ball 0 needs no purchase: the first time it is shown it is marked owned and
				// displayed as selected.
				if( pvalue == 0)
				{
				_BBuyButton.interactable = false;
				DisplaySelectText ();
				PlayerPrefs.SetInt (mBallStr , 1);
				PlayerHandler._sinstance.SetBallMaterial ();
				}
				else
				{
					// An unowned paid ball offers coins or a video and shows its price and usage
					// count.
					EnableWatch(true);
					_BBuyButton.interactable = true;
					_TeBuyTextChange.text = _BallInfo[_iPlayerIndex]._RequiredCoins + " Coins";
					_TeBallValue.text = "Get  "+_BallInfo[_iPlayerIndex]._UsageDetails+"   Use  ";
				}
			}
			else
			{
				// An owned ball in use shows Selected; an owned ball not in use offers Select and
				// hides the watch option.
				if(DataHandler._instance.BallNumber == pvalue)
				{
					_BBuyButton.interactable = false;
					DisplaySelectText ();
					PlayerHandler._sinstance.SetBallMaterial ();
				}
				else
				{
					_BBuyButton.interactable = true;
					EnableWatch(false);
					_TeBuyTextChange.text = "Select";
					
					Purchasedtext();
				}
			}
	}

	void InAppPurchase (eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		// Runs for every reply, success or not, so buttons disabled by Restore come back and the
		// loading screen closes.
		EnableButtons ();
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.StopLoadingScreen, string.Empty, null);
		switch (reqType)
		{
		case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
			// Only the exact string "true" counts as success; any other status leaves the ball
			// locked.
			if(receivedStatus == "true")
				{
				WatchVideo ();
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "AdImpressions_VideoAds_OnUnlockBall", null);
				}
			break;

			
		case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
			if(receivedStatus == "true"){
				switch (requestedId)
					{
					
					case "1":
						// Product "1" only stores a PlayerPrefs flag and "2" unlocks players;
						// neither changes this screen.
						PlayerPrefs.SetInt ("AdssRemoved", 1);
						break;
					case "2":
						DataHandler._instance.InAppUnlockPlayers ();

						break;
					case "3":
						// After every ball is unlocked, the unlock-all controls are hidden and the
						// shown ball is redrawn with AlreadyBuy.
						DataHandler._instance.InAppUnlockBalls ();
						mcolor.a = 0.0f;
						_ImgUnlock.enabled = false;
						_BuUnlockall.interactable = false;
						_TeUnlockAll.enabled = false;
						_CostText.enabled = false;
						AlreadyBuy(_iPlayerIndex);

						break;
					default:
								
						break;
					}
			}
			
			break;
		}
	}
}
