/*
 * Runs the pause screen. Start hides the in-game pause button, marks the game paused, logs the
 * screen to analytics, binds the five stat Text fields through GUIHandler, disables gameplay and
 * sets background ads to Activate. Back and Continue resume play through OnBack. Mainmenu and
 * Restart remove this screen, show LoadingCanvas and raise the game manager's menu or restart
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePause : GuiItemsManagerExtended
{

	public Text _TeTotalBalls;
	public Text  _TeWastedBalls;
	public Text _TeBasket;
	public Text _TeCombos;
	public Text _Tebonus;



	#region BOARD_ANIMATIONS

	public void  OnExitAnimationCompeted ()
	{
	}

	#endregion

	private bool mbCrossPromotion = false;
	#region IOS_BACK_BUTTON

	public override void  OnBackButtonPressed ()
	{
		OnBack ();
	}

	#endregion

	void Start ()
	{
		GamePlayScript._sInstance._GoPauseButton.SetActive (false);
		print ("Gamepause :");
		BeginEntry ();
		GameModeHandler._instance.IsInPause = true;
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "PauseScreen", null);
		GUIHandler._sinstance.AddFiredText (_TeTotalBalls);
		GUIHandler._sinstance.AddWastageText (_TeWastedBalls);
		GUIHandler._sinstance.AddGoalsText (_TeBasket);
		GUIHandler._sinstance.AddCombosText (_TeCombos);
		GUIHandler._sinstance.AddBonusText (_Tebonus);
		GamePlayScript._sInstance.SetEnable (false);

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =
						eEXTERNAL_BackGround_FullAds.Activate;

	}

	void OnEnable ()
	{
		
	}

	void  OnBack ()
	{
		print ("BackButton : ");
		// With no loading screen or target manager and a value of 0, this removes "Pause" without
		// opening another screen.
		LoadScreen ("Pause", null, null, _ScreenManager, 0);
		BBSideControlHandler.sinstance.RestartInput ();
		BBGameManager.sInstance.OnResumeEvent ();
		GameModeHandler._instance.IsInPause = false;
		GamePlayScript._sInstance._GoPauseButton.SetActive (true);
	}

	#region MENU_BUTTONS_EVENTS

	public override void  OnSelectedEvent (GUIItem pItem)
	{
		// Presses are ignored while the screen animates, so no sound or action fires
		// mid-transition.
		if (mbAnimating) {
			return;
		}
		
		SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);
		// This is set before the name checks, so it records every accepted press, even one with an
		// unmatched name.
		BBGameManager.sInstance._IsPauseButtonsClicked = true;
		if (pItem.name == "Mainmenu") {
			CrossPromotionMenu ();
			// A NonActivate ad state is left alone; any other state is forced back to Activate.
			if (ExternalInterfaceHandler.Instance.ExternalBackGroundAds !=
			    eEXTERNAL_BackGround_FullAds.NonActivate) {
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =
						eEXTERNAL_BackGround_FullAds.Activate;
			}

		}
		if (pItem.name == "Restart") {
			CrossPromotionRetry ();
			if (ExternalInterfaceHandler.Instance.ExternalBackGroundAds !=
			    eEXTERNAL_BackGround_FullAds.NonActivate) {
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds =
						eEXTERNAL_BackGround_FullAds.Activate;
			}
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "GamePlay_OnGameStart_PauseRetry", null);
		}
		if (pItem.name == "Continue") {
			if (mbCrossPromotion) {
				return;
			}
			OnBack ();
			GameModeHandler._instance.IsInPause = false;
			GamePlayScript._sInstance._GoPauseButton.SetActive (true);
		}
	}

	void CrossPromotionMenu ()
	{
		BBGameManager.sInstance.OnGoToMainMenuEvent ();
		 
		LoadScreen ("Pause", "LoadingCanvas", GUIHandler._sinstance._MainScreenManager, _ScreenManager, 1);
	}

	/// <summary>
	/// The screen is removed before input and game state are restarted.
	/// </summary>
	void CrossPromotionRetry ()
	{
		LoadScreen ("Pause", "LoadingCanvas", GUIHandler._sinstance._MainScreenManager, _ScreenManager, 1);
		BBSideControlHandler.sinstance.RestartInput ();
		BBGameManager.sInstance.OnGameRestartEvent ();
	}

	void LoadScreen (string mRemovingScreen, string mLoadingScreen, ScreenManager mScreenmanager, ScreenManager mScreeMang, int pvalue = 0, bool istrue = true)
	{
		// Passes this object's _ScreenManager rather than mScreeMang, and always 2 as the last
		// argument.
		RemoveGUIItemManager (mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, pvalue, istrue, 2);
	}

	#endregion
}
