/*
 * Runs the tap-to-play screen. Start plays the entry animation, starts the gameplay music and
 * enables the player's walking script. Tapping the item, holding Escape or calling LoadGameplay
 * each start the level through GameModeHandler.
 */
using UnityEngine;
using UnityEngine.UI;
public class TapToPlay : GuiItemsManagerExtended {
	public static TapToPlay instance   = null;
	public Text _TeTaptoPlay;
	public AnimationWithCurves _animaitonwithCurve;
	/// <summary>
	/// Unity constructs the component here, and the constructor stores it in the static instance so
	/// other code can reach it.
	/// </summary>
	private TapToPlay()
	{
		instance = this;
	}
	void Start () 
	{
		BeginEntry(null);
		BeginEntry(OnEntryAnimaiton);
		SoundHandler.instance.PlayBackGroundMusic(ePlayBackground.Gameplay);
		CameraMovement._instance._mPlayer.GetComponent<PlayerWalking>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			GameModeHandler._instance.LoadLevelOnTapToPlay();
		}
	}
	
	public override void OnSelectedEvent(GUIItem pItem)
	{
		if(mbAnimating)
		{
			return;
		}
		switch (pItem.name) 
		{
		case "Tap To Play":
		{
			GameModeHandler._instance.LoadLevelOnTapToPlay();
		}
			break;
		}
	}
	public void LoadGameplay()
	{
		GameModeHandler._instance.LoadLevelOnTapToPlay();
	}
	private void OnEntryAnimaiton()
	{
		
	}
	private void OnEntryAnimationCompleted()
	{
		
	}
}
