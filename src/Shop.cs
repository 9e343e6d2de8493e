/*
 * Runs the shop hub screen. Start turns on background full-screen ads, adjusts the entry animation
 * for Custom builds and begins the entry. A button press plays the click sound, stops the three
 * coin animations and hands the actual screen change to a coroutine that runs at the end of the
 * frame. mbWaitingForAction blocks further presses until that coroutine finishes. Each choice
 * removes ShopPage and loads the chosen sub screen, while Back returns to the main menu on the
 * main screen manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class Shop : GuiItemsManagerExtended {
	
	private GUIHandler mGUIHandler;
	public AnimationWithCurves_UI _GACoin1;
	public AnimationWithCurves_UI _GACoin2;
	public AnimationWithCurves_UI _GACoin3;
	private bool mbWaitingForAction;
	[SerializeField]
	GUIAnimator BallAnim,PlayerAnim,StoreAnim;

	void Start () {
	
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		
		BuiltType ();
		
		BeginEntry (null);
		
		mGUIHandler = GUIHandler._sinstance;
	
	}
	void AssignValues()
	{
		// This overwrites the first animation state of each animator: the ball panel starts 200 to
		// the right, the player panel 200 to the left, and the store at zero scale. It is called
		// from Start before BeginEntry.
		BallAnim._GUIAnimationState [0]._Position.x = 200f;
		PlayerAnim._GUIAnimationState [0]._Position.x = -200f;
		StoreAnim._GUIAnimationState [0]._Scale = Vector3.zero;
	}
	void BuiltType()
	{
		switch(ExternalInterfaceHandler.Instance.BuildType)
		{
		case eEXTERNAL_Build_Type.Custom:
			AssignValues ();
				
			break;
		case eEXTERNAL_Build_Type.CustomWithQuit:
			AssignValues ();
			break;
		}
	}
	
	public override void OnBackButtonPressed()
	{
		if(_IsButtonInteractable)
		{
			OnBack();
		}
	}
	
	private void StopAnimating()
	{
		_GACoin1.StopAnimating();
		_GACoin2.StopAnimating();
		_GACoin3.StopAnimating();
		
	}

	void OnBack()
	{
		StopAnimating();
		ChangeScreen("ShopPage", "MainMenu_Android", mGUIHandler._MainScreenManager,0,true);
		if(MainMenuScript.instance != null)
		{
			MainMenuScript.instance.OnEnableUIInteractions();
		}
	}
	
	public override void OnSelectedEvent(GUIItem pItem)
	{
		// The click sound plays before either guard, so it sounds even when the press is then
		// ignored.
		SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);
		if(mbAnimating)
		{
			return;
		}
		// The flag is set here and cleared only at the end of WaitTillEndOfFrame, so one
		// navigation at a time is handled.
		if(mbWaitingForAction)
			return;
		else
		{
			mbWaitingForAction = true;
		}
		StopAnimating();
		StartCoroutine(WaitTillEndOfFrame(pItem));
	}
	
	/// <summary>
	/// An item name that matches no case does nothing, but the flag is still cleared at the end.
	/// </summary>
	IEnumerator WaitTillEndOfFrame(GUIItem pItem)
	{
		yield return new WaitForEndOfFrame();
		switch(pItem.name)
		{
		case "Back":
		{
			OnBack();
		}
		break;
		case "Player":
		{
			// The shop is recorded as the screen that opened the player or ball selection before
			// the sub screen is loaded.
			GUIHandler._sinstance._StrPlayerLoadedForm = "ShopPage";
			ChangeScreen("ShopPage", "PlayerShop", mGUIHandler._SubScreenManager,0,false);
		}
		break;
		case "Balls":
		{
			GUIHandler._sinstance._StrPlayerLoadedForm = "ShopPage";
			ChangeScreen("ShopPage", "BallsSelection", mGUIHandler._SubScreenManager,0,false);
		}
		break;

		case "Coins":
		{
			ChangeScreen("ShopPage", "Coins", mGUIHandler._SubScreenManager,0,false);
			// These are set after ChangeScreen is called: ShopPage becomes the previous screen and
			// the screen state becomes 2.
			mGUIHandler._StrPrevScreenname = "ShopPage";
			GUIHandler._sinstance._iScreenState = 2;
				
		}
		break;
		}
		mbWaitingForAction = false;
	}
	
	void ChangeScreen(string mRemovingScreen, string mLoadingScreen, ScreenManager mScreenmanager, int pvalue, bool mbool)
	{
		RemoveGUIItemManager(mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager,pvalue,mbool);
	}
}
