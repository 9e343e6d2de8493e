/*
 * Runs the current-selection screen that sits between the main menu and play. Player_Change and
 * Ball_Change first store "CurrentSelection" in GUIHandler's _StrPlayerLoadedForm, which
 * BallSelection's OnBack uses as its return screen. They then open the player or ball shop through
 * the sub screen manager. Next opens TapToPlay through the main manager and logs a game-start
 * analytics event, and Back returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class CurrentSelectionScript: GuiItemsManagerExtended
{
    // Use this for initialization
    void Start ()
    {
		BeginEntry ( null );
    }
    void OnBack ()
	{
		ChangeScreen ( "CurrentSelection", "MainMenu_Android", GUIHandler._sinstance._MainScreenManager );
	}

	//Back Button Plugin
	public override void OnBackButtonPressed ()
	{
		if(_IsButtonInteractable)
			OnBack ();
	}

	//On Button Pressed
	public override void OnSelectedEvent ( GUIItem pItem)
	{
		if ( mbAnimating )
			return;
		// Null items are dropped before the click sound plays.
		if ( pItem == null )
			return;

		SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);
		switch ( pItem.name)
		{
			case "Player_Change":
				GUIHandler._sinstance._StrPlayerLoadedForm = "CurrentSelection";
				ChangeScreen ( "CurrentSelection", "PlayerShop", GUIHandler._sinstance._SubScreenManager );
				break;
			case "Ball_Change":
				GUIHandler._sinstance._StrPlayerLoadedForm = "CurrentSelection";
				ChangeScreen ( "CurrentSelection", "BallsSelection", GUIHandler._sinstance._SubScreenManager );
				break;
			case "Next":
				ChangeScreen ( "CurrentSelection", "TapToPlay", GUIHandler._sinstance._MainScreenManager  );
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "GamePlay_OnGameStart_Play", null);
				break;
			case "Back":
				OnBack ();

				break;
			
		}
	}


	void CallGameplay ()
	{
		GameModeHandler._instance.LoadGameModes ();
	}

	void ChangeScreen ( string mRemovingScreen, string mLoadingScreen, ScreenManager mScreenmanager )
	{
		RemoveGUIItemManager ( mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, 0, false );
	}
}
