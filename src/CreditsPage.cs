/*
 * Shows the credits screen; its Back button and the device back key both return to
 * "MainMenu_Android" through the main screen manager. Presses are ignored while mbAnimating is
 * set. Unlike the other screens here, ChangeScreen calls RemoveGUIItemManager with four arguments
 * and no explicit extras.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class CreditsPage: GuiItemsManagerExtended
{
    // Use this for initialization
    void Start ()
    {

		BeginEntry ( null );
    }


	//Back Button Plugin
	public override void OnBackButtonPressed ()
	{
		if(_IsButtonInteractable)
			OnBack ();
	}

	void OnBack ()
	{
		ChangeScreen ( "CreditsPage", "MainMenu_Android", GUIHandler._sinstance._MainScreenManager );
	}
	//On Button Pressed
	public override void OnSelectedEvent ( GUIItem pItem)
	{
		if ( mbAnimating )
		{
			return;
		}

		SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);
		switch ( pItem.name)
		{
			case "Back":
				OnBack ();
				break;
		}
	}

	void ChangeScreen ( string mRemovingScreen, string mLoadingScreen, ScreenManager mScreenmanager )
	{
		RemoveGUIItemManager ( mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager);
	}
}
