/*
 * Drives the main menu screen. Start activates background ads, logs the screen to analytics,
 * resets game state and levels, plays the menu music, and sets the claim button, shadow and ball
 * material. DoEntry then runs the entry animation and shows or hides buttons by build type.
 * OnSelectedEvent dispatches on the clicked item's name, either to screen changes through
 * RemoveGUIItemManager or to ExternalInterfaceHandler requests. ExternalCallBack stores a
 * successful remove-ads purchase in the PlayerPrefs key "AdssRemoved", which Start and BuiltType
 * read on later runs to fade out that button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class MainMenuScript : GuiItemsManagerExtended
{
	bool mbCrossPromotion;
	
	public Text _TeCoins;

	public Text _TeClaimText;

	public Text _TeRemoveAds;
	
	public Button _ClaimButton;

	public Button _BtAddCoins;

	public SpriteState _SpClaimState;

	public GameObject _GoRemoveAds;

	public GameObject _GoMoreGames;

	public GameObject _GoAchiveBtn;

	public GameObject _GoLeaderBtn;

	public GameObject _BackToMenuBtn;

	public Sprite _claimGreenN;

	public Sprite _claimGreenP;

	public Sprite _claimYellowN;

	public Sprite _claimYellowP;

	public AnimationWithCurves_UI _AWCArcade;
	
	public AnimationWithCurves_UI _AWCTime;
	
	public AnimationWithCurves_UI _AWCShop;
	
	public AnimationWithCurves_UI _AWCCredits;
	
	public AnimationWithCurves_UI _AWCFreeCoins;

	public Rect _MouseRect;

	public Rect _ClaimREct = new Rect(0,0,0,0);

	private DailyRewards_G _mDailybonus;

	private Color mCoDailyRewards;

	private Text mTempText;
	
	private static int miJLSignInPopupActivation;

	public static MainMenuScript  instance = null;

	MainMenuScript() {
		// instance is set in the constructor, so it points at whichever MainMenuScript was
		// constructed last.
		instance = this;
	}

	public void OnEnableUIInteractions(){
		SetEnable ( true );
	}
	
	public void OnDisableUIInteractions(){
		SetEnable ( false );
	}
	
	public void OnEntryAnimationCompleted(){
		
	}
	
	public void OnExitAnimationCompeted(){

	}
	
	void DoEntry(){
		// The build-type visibility runs after the entry begins, which is also after Start has
		// hidden _BackToMenuBtn.
		BeginEntry(OnEntryAnimationCompleted);

		BuiltType();
	}

	void BuiltType()
	{
		// Custom builds hide the store and platform buttons. CustomWithQuit also shows
		// back-to-menu. Free builds show remove-ads unless the purchase flag is stored, and
		// Premium hides it.
		switch (ExternalInterfaceHandler.Instance.BuildType) 
		{
		case eEXTERNAL_Build_Type.Custom:
			
			if(_GoRemoveAds != null)
			{
				_GoRemoveAds.SetActive(false);
			}
			
			// Unlike the optional GameObjects, _BtAddCoins is used without a null check, so it
			// must be assigned in Custom builds.
			_BtAddCoins.image.enabled = false;
			
			if(_GoMoreGames != null)
			{
				_GoMoreGames.SetActive(false);
			}
			if(_GoAchiveBtn != null)
			{
				_GoAchiveBtn.SetActive(false);
			}
			if(_GoLeaderBtn != null)
			{
				_GoLeaderBtn.SetActive(false);
			}

			break;
		case eEXTERNAL_Build_Type.CustomWithQuit:

			if(_GoRemoveAds != null)
			{
				_GoRemoveAds.SetActive(false);
			}
			
			_BtAddCoins.image.enabled = false;
			
			if(_GoMoreGames != null)
			{
				_GoMoreGames.SetActive(false);
			}
			
			if(_GoAchiveBtn != null)
			{
				_GoAchiveBtn.SetActive(false);
			}
			
			if(_GoLeaderBtn != null)
			{
				_GoLeaderBtn.SetActive(false);
			}

			if(_BackToMenuBtn != null)
			{
				_BackToMenuBtn.SetActive(true);
			}
			
			break;
		case eEXTERNAL_Build_Type.Free:
			if (PlayerPrefs.GetInt("AdssRemoved") == 1) 
			{
				// After purchase the button stays active but becomes transparent and
				// non-interactive, instead of being deactivated.
				DisableDailyRewardsButton(_GoRemoveAds,_TeRemoveAds,false,0);

			}else
			{
				_GoRemoveAds.SetActive(true);
			}
			break;
		case eEXTERNAL_Build_Type.FreeWithAlphonso:
			if (PlayerPrefs.GetInt("AdssRemoved") == 1) {
				DisableDailyRewardsButton(_GoRemoveAds,_TeRemoveAds,false,0);
				
			}else
			{
				_GoRemoveAds.SetActive(true);
			}
			break;
		case eEXTERNAL_Build_Type.Premium:
			if(_GoRemoveAds != null)
			{
				_GoRemoveAds.SetActive(false);
			}
			break;
		default:
			break;
		}
		
	}

	
	

	void Start () 
	{

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry(null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"HomeScreen",null);

		// This check runs for every build type, before BuiltType repeats it for Free builds.
		if (PlayerPrefs.GetInt("AdssRemoved") == 1) {
				DisableDailyRewardsButton(_GoRemoveAds,_TeRemoveAds,false,0);
		}
		BBGameManager.sInstance._eGameState = eGameState.None;
		GUIHandler._sinstance.AddTextToList(_TeCoins);
	
		LevelHandler._instance.ResetLevels();
	
		// The music starts only if the menu clip isn't already loaded, so coming back to the menu
		// doesn't restart it.
		if(SoundHandler.instance._MusicSource.clip != SoundHandler.instance._AcMainMenu)
		{
			SoundHandler.instance.PlayBackGroundMusic(ePlayBackground.MainMenu);
		}

		// A bonus still counting down shows the yellow Free Coins state; zero or less shows the
		// green Claim state.
		if(BonusTimer._instance.mWaitForBonus._RemainingTime > 0)
		{
			ClaimButtonState (false);
		}else
		{
			ClaimButtonState (true);
		}

		// A stored SetShadow of 0 gives shadow 0.5; any other value gives 0.
		if(DataHandler._instance.SetShadow == 0)
		{
			BBGameManager.sInstance.SetShadow(0.5f);
		}
		else
		{
			BBGameManager.sInstance.SetShadow(0f);
		}

		

		setBallTexture();
		
		// This must run before DoEntry, so that BuiltType can turn the button back on for
		// CustomWithQuit builds.
		_BackToMenuBtn.SetActive(false);
		DoEntry();


	}



	/// <summary>
	/// pvalue becomes the image alpha, which is read on a 0 to 1 scale, so 0 hides the image and 1
	/// shows it fully. pbool sets both button interactivity and text visibility. pGameobject must
	/// carry both a Button and an Image.
	/// </summary>
	public void DisableDailyRewardsButton( GameObject pGameobject,Text pText , bool pbool, int pvalue)
	{
		mTempText = pText;

		pGameobject.GetComponent<Button>().interactable = pbool;

		mTempText.enabled = pbool;
		
		mCoDailyRewards = pGameobject.GetComponent<Image>().color;

		mCoDailyRewards.a = pvalue;

		pGameobject.GetComponent<Image>().color = mCoDailyRewards;

		
	}

	void OnEnable () {

		

		// The game state is reset to FREE each time the menu is enabled.
		BBGameManager._siGameState = (int)GAME_STATE.FREE;

	}
	void OnDisable () {

	}

	void setBallTexture () {

		PlayerHandler._sinstance.SetBallMaterial();

	}

	//Overrides from base class
	public override void OnBackButtonPressed()
	{
		// Quitting is requested only while the menu accepts input.
		if (_IsButtonInteractable) 
		{	
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit,string.Empty,null);
				}
	}

	private void Stopanimation()
	{
		_AWCArcade.StopAnimating();
		_AWCCredits.StopAnimating();
		_AWCFreeCoins.StopAnimating();
		_AWCShop.StopAnimating();
		_AWCTime.StopAnimating();
	}

	public void ClaimButtonState(bool mEnablestate)
	{
		if(mEnablestate)
		{
		SetClaimFontText(32," Claim ",Vector3.zero,false);

		// A pressed sprite and a normal sprite are set as a matching pair, so the colour stays the
		// same while the button is pressed.
		_SpClaimState.pressedSprite = _claimGreenP;
		_ClaimButton.image.sprite = _claimGreenN ;
		// SpriteState is a struct, so editing _SpClaimState changes nothing until it is assigned
		// back to the button.
		_ClaimButton.spriteState = _SpClaimState;
		_ClaimButton.GetComponent<AnimationWithCurves_UI>().enabled = true;

		}else
		{
			SetClaimFontText(24," Free Coins ",Vector3.one,true);

			_SpClaimState.pressedSprite = _claimYellowP;
			_ClaimButton.image.sprite = _claimYellowN ;
			_ClaimButton.spriteState = _SpClaimState;
			_ClaimButton.GetComponent<AnimationWithCurves_UI>().enabled = false;

		}


	}

	private void SetClaimFontText (int mfontsize,string mText,Vector3 mVect,bool mTextEnable)
	{
		_TeClaimText.fontSize = mfontsize;
		_TeClaimText.text = mText;
	}

	public void EnabledClaimButton () {
		ClaimButtonState (true);
	}

	public override void OnSelectedEvent(GUIItem pItem)
	{
		// Clicks during an animation are dropped before the sound plays. The mbCrossPromotion
		// check comes after the sound, so such a click is still heard.
		if(mbAnimating)
			return;
		
		SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);


		if(mbCrossPromotion)
			return;

		switch (pItem.name) 
		{
		case "Arcade":
				Stopanimation();
				ChangeScreen("MainMenu_Android", "CurrentSelection", GUIHandler._sinstance._SubScreenManager);
				// The mode is stored as 1 for Arcade and 2 for TimeAttack before CurrentSelection
				// loads.
				BBGameManager._siGameState = 1;
				break;
		case "TimeAttack":
			Stopanimation();
			ChangeScreen("MainMenu_Android", "CurrentSelection", GUIHandler._sinstance._SubScreenManager);
			BBGameManager._siGameState = 2;


				break;
		case "Coin":
				Stopanimation();
				ChangeScreen("MainMenu_Android", "Coins", GUIHandler._sinstance._SubScreenManager);
				// The source screen is recorded so the Coins screen knows it was opened from the
				// main menu.
				GUIHandler._sinstance._StrPrevScreenname = "MainMenu_Android";
				GUIHandler._sinstance._iScreenState = (int)eScreenState.FromMainMenu;
				break;
		case "Store":
 				Stopanimation();
				ChangeScreen("MainMenu_Android", "ShopPage", GUIHandler._sinstance._SubScreenManager);
				OnDisableUIInteractions();
				break;
		case "Settings":
			if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
			{
				// Unlike ChangeScreen, this passes null as the screen to remove and false, and
				// picks the settings canvas by build type.
				RemoveGUIItemManager (null, "SettingsCanvasAndroidAlphasoo", GUIHandler._sinstance._SubScreenManager, _ScreenManager, 0, false, 0);
			}else
			{
				RemoveGUIItemManager (null, "SettingsCanvasAndroid", GUIHandler._sinstance._SubScreenManager, _ScreenManager, 0, false, 0);
			}
				OnDisableUIInteractions();
				break;
			
		case "Claim":
				

				ChangeScreen("MainMenu_Android", "Free Coins", GUIHandler._sinstance._SubScreenManager);
				
				break;
			
		case "LeaderBoard":
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score,string.Empty,ExternalCallBack);

				
				break;
		case "MoreGames":

			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score,string.Empty,ExternalCallBack);
				
				break;
		case "Achievements":
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement,string.Empty,ExternalCallBack);
				break;
		case "Credits":
				Stopanimation();
				ChangeScreen("MainMenu_Android", "CreditsPage", GUIHandler._sinstance._PopupScreenManager);
				break;
			
		case "RemoveAds":
				// Id "1" is the value ExternalCallBack matches to record the remove-ads purchase.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable,"1",ExternalCallBack);
			
		
			break;
			
		case "DailyRewards":

				RemoveGUIItemManager (null, "DailyRewards", GUIHandler._sinstance._PopupScreenManager, _ScreenManager, 0, false, 0);

				
				break;
		case "BackToMenu":
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit,string.Empty,null);
			
			break;
		}

	}

	private void ChangeScreen(string mRemovingScreen ,string mLoadingScreen,ScreenManager mScreenmanager)
	{

		// This passes true, unlike the Settings and DailyRewards calls, which pass false.
		RemoveGUIItemManager ( mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, 0, true, 0);
		
	}


	private void ExternalCallBack(eEXTERNAL_REQ_TYPE reqType , string requestedId, string receivedStatus)
	{
		
		
		switch (reqType) 
		{
		case eEXTERNAL_REQ_TYPE.Show_Score:
			



			break;
		case eEXTERNAL_REQ_TYPE.Show_Achievement:
			break;
			
		case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
			
			
			// Only the exact string "true" counts as success; any other status is ignored.
			if(receivedStatus == "true")
			{
				switch (requestedId) 
				{
				case "1":
					// The flag is saved first, so Start and BuiltType hide the button on later
					// launches.
					PlayerPrefs.SetInt("AdssRemoved", 1);
						DisableDailyRewardsButton(_GoRemoveAds,_TeRemoveAds,false,0);	
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"InAppPurchase_NonConsumable_OnRemoveAds",null);			
					break;
				default:
					break;
				}
			}
			break;
		default:
			break;
		}

	}

}
