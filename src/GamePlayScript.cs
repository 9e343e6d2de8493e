/*
 * Runs the in-game HUD screen. On start it hands its text fields to the shared GUIHandler
 * according to the game type, refills the quick-shot bar after a revive, switches the global state
 * to GamePlay and marks the chosen player and ball as used. A pause from the Pause button or the
 * back key sets the Pause state, plays a click and swaps in the Pause screen through
 * RemoveGUIItemManager. The static instance lets other scripts reach the live HUD fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamePlayScript : GuiItemsManagerExtended
{
	/// <summary>
	/// Assigned in the constructor, so the most recently built HUD replaces any earlier one.
	/// </summary>
	public static GamePlayScript _sInstance;
	private GameModeHandler mGameModeHandler;
    public Text _TeCombos;
    public Text _TeScore;
	public Text _TeBallsRemains;
	public Text _TeGamePlaytext;
	public Text _TeBasket;
	public Text _TeCoins;
	public Text _TeGoalParticleText;
	public Text _TeScoreOncombos;
    public Image _ImgFillBarImage;
    public Image _ImgFillBarBG;

	public List<string> _NormalText;
	public List<string> _PerfectText;
    public AnimationWithCurves _imParticles;
	public AnimationWithCurves _GoTimeOutPopup;
	public AnimationWithCurves _AcGoalMissed;
    public AnimationWithCurves _AcGlow;
    public Vector3 _V3ScoreStart;
    public Vector3 _V3ScoreEnd;
    public Vector3 _V3TimeStart;
    public Vector3 _V3TimeEnd;
	public GameObject _GoPauseButton;
	public AnimationWithCurves_UI _AWCScore;
	public AnimationWithCurves_UI _AWCBalls;
	public AnimationWithCurves_UI _AWCCombos;
	public AnimationWithCurves_UI _AWCCoins;
	public Image _ImgCancelLeft;
	public Image _ImgCancelRight;
	public Image _ImgCancelTop;
	public Image _ImgCancelDown;
	public GameObject _GoCancelIMG;

	public GamePlayScript()
	{
		_sInstance = this;
	}
	
	void Start()
	{
        BeginEntry();

		// Cleared at every gameplay start, so a pause click from an earlier round does not carry
		// into this one.
		BBGameManager.sInstance._IsPauseButtonsClicked = false;
		
		if (BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade) {
			GUIHandler._sinstance.AssignArcadeModeUI (_TeGamePlaytext, _TeBallsRemains);
		}
		
		if (BBGameManager.sInstance._eGameTypes == eGameTypes.TimeAttack) {
			GUIHandler._sinstance.AssignTimeAttackModeUI	(_TeGamePlaytext, _TeBallsRemains);
		}
		
		// Checked before the state is overwritten below. After a revive the quick-shot bar starts
		// full (value 1) and is given the 1 and 10 arguments for its acceleration.
		if (BBGameManager.sInstance._eGameState == eGameState.Revive)
		{
			GameModeHandler._instance.SetQuickShotBarValue(_ImgFillBarImage, 1);
			GameModeHandler._instance.FillBarAccleration(_ImgFillBarImage, 1f, 10f);
		}
		
		BBGameManager.sInstance._eGameState = eGameState.GamePlay;

        GUIHandler._sinstance.AddCurrentScoreText(_TeScore);
        GUIHandler._sinstance.AddCurrentCombosText(_TeCombos);
        GUIHandler._sinstance.AddBallsRemainingText(_TeBallsRemains);
		GUIHandler._sinstance.AddGoalsText (_TeBasket);

		ObjectCollection.instance._MaBallFadeOut.mainTexture = 
			ObjectCollection.instance._BallTextures[DataHandler._instance.BallNumber];

		// PlayerPrefs.GetInt returns 0 for a missing key, so a player never stored before, such as
		// "Player_3", is written as 1 here. Both keys are written before PlayedWithAllCharacters
		// runs.
		if (PlayerPrefs.GetInt ("Player_" + DataHandler._instance.PlayerNumber) == 0) {
			PlayerPrefs.SetInt ("Player_" + DataHandler._instance.PlayerNumber, 1);
		}

		if (PlayerPrefs.GetInt ("Ball_" + DataHandler._instance.BallNumber) == 0) {
			PlayerPrefs.SetInt ("Ball_" + DataHandler._instance.BallNumber, 1);
		}

		BBGameManager.sInstance.PlayedWithAllCharacters ();
		_sInstance._TeCoins.text = "" + DataHandler._instance._iAwardedCoins;
	}

	public void OnPauseClicked() {
		// Only raises a flag on the side control handler. The Pause state and screen come from
		// OnSelectedEvent or OnBack.
		BBSideControlHandler.sinstance._IsInputOnPauseButton = true;
	}
	
	public override void OnBackButtonPressed()
	{
		// The back key is ignored while the screen's buttons are not interactable.
		if(_IsButtonInteractable)
		{
			OnBack();
		}
	}

	void OnEnable()
	{
		// Full-screen background ads are turned off while the gameplay screen is enabled and are
		// turned back on when it is destroyed.
		if(ExternalInterfaceHandler.Instance.ExternalBackGroundAds == eEXTERNAL_BackGround_FullAds.Activate )
		{
			ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
		}
	}

	void OnDestroy()
	{
		if(ExternalInterfaceHandler.Instance.ExternalBackGroundAds != eEXTERNAL_BackGround_FullAds.Activate)
		{
			ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		}
	}
	
	private void OnBack()
    {
		// Follows the same steps as the Pause button case below, except that the popup screen
		// manager is closed first, so any open popup is gone before Pause is shown.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"2");

        GUIHandler._sinstance._PopupScreenManager.CloseScreenManager();
        BBGameManager.sInstance._eGameState = eGameState.Pause;
        SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);
        PauseButtonClicked();
    }
	
	public override void OnSelectedEvent(GUIItem pItem)
	{
		// Clicks that arrive while the screen is still animating are dropped.
		if(mbAnimating)
		{
			return;
		}

		switch(pItem.name)
        {
            case "Pause":
            {
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"2");

                BBGameManager.sInstance._eGameState = eGameState.Pause;
                SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);
                PauseButtonClicked();
            }
            break;
        }
	}
	
	public void PauseButtonClicked()
    {
		// By the parameter order that ChangeScreen in the game-over screen uses, this removes
		// "null", loads "Pause", passes the sub and popup managers, uses ad index 0 and no
		// animation, with 0 as the last argument.
		RemoveGUIItemManager("null", "Pause",
		                     GUIHandler._sinstance._SubScreenManager, GUIHandler._sinstance._PopupScreenManager,
		                     0, false, 0);
        BBGameManager.sInstance.OnPauesEvent();
    }

    public void SetQuickBar(bool mbool)
    {
        // Each image is checked on its own, so a missing background does not stop the fill bar
        // from toggling.
        if (_ImgFillBarImage)
        {
            _ImgFillBarImage.gameObject.SetActive(mbool);
        }

        if (_ImgFillBarBG)
        {
            _ImgFillBarBG.gameObject.SetActive(mbool);
        }
    }

	public void OnEnableUIInteractions()
	{
		SetEnable(true);
	}

	public void OnDisableUIInteractions()
	{
		SetEnable(false);
	}
}
