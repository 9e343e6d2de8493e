/*
 * Runs short-lived gameplay popups whose behaviour depends on the GameObject's name. On Awake a
 * popup hides the pause button and points GUIHandler's shared text fields at its own labels. On
 * Start it may push a score update or play a bonus sound, and one second later DoExit removes it
 * through its screen manager. OnDestroy then marks the score as added, refreshes the score and
 * shows the pause button again unless the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreParticleManager : GuiItemsManagerExtended
{
	public GameObject _GoGoalMade, _GoGoalMiss, _GoTimeUp;
	public Vector3 _V3ComboTargetPosition, _V3ScoreComboTargetPosition, _V3TimeTargetPosition, _V3BallsTargetPosition;
	public Text _CoinsText, _ScoreText, _CombosText, _BallsAddedText, _ParticleText, _TeBallsAdded, _TeQuickShotBonusText, _TeQuickShotBonusValue, _TeMiddleText, _TeMiddleValue, _TeMiddleBallValue;
	/// <summary>
	/// Because these references are set in Awake, before any Start runs, later writes through
	/// GUIHandler's text fields land on this popup's labels.
	/// </summary>
	void Awake() 
	{
		if(GamePlayScript._sInstance._GoPauseButton != null)
		{
			GamePlayScript._sInstance._GoPauseButton.SetActive(false);
		}
		// Only the TimeOut popup clears the score-added flag here, and OnDestroy sets it back to
		// true whichever popup goes away.
		if(gameObject.name == "TimeOut")
		{
			GameModeHandler._instance._bIsScoreAdded = false;
		}
		GUIHandler._sinstance._TeScore = _ScoreText;
		GUIHandler._sinstance._TeCombos = _CombosText;
		GUIHandler._sinstance._TeBallrTime = _BallsAddedText;
		GUIHandler._sinstance._TeBallsText = _TeBallsAdded;
		GUIHandler._sinstance._TeGoalTExt = _ParticleText;
		GUIHandler._sinstance._TeQuickText = _TeQuickShotBonusText;
		GUIHandler._sinstance._TeQuickValue = _TeQuickShotBonusValue;
		GUIHandler._sinstance._TeAnyText = _TeMiddleText;
		GUIHandler._sinstance._TeCoinsText = _CoinsText;
		// The middle ball value label is rebound only when fillAmount is negative; otherwise
		// GUIHandler keeps the label it held before.
		if(GamePlayScript._sInstance._ImgFillBarImage.fillAmount < 0)
		{
			GUIHandler._sinstance._TeAnyBallsTimeValue = _TeMiddleBallValue;
		}
		GUIHandler._sinstance._TeAnyValue = _TeMiddleValue;
	}
	void Start()
	{
		if(gameObject.name == "ScoreParticle")
		{
			GameModeHandler._instance.ScoreUpdate(_TeMiddleBallValue);
		}

		if(gameObject.name == "Bonus_Popup")
		{
			SoundHandler.instance.PlayOneShotClip(ePlayClip.BonusPopup);
		}
		
		// Invoke finds DoExit by its string name, so renaming the method silently stops the popup
		// from closing.
		Invoke("DoExit", 1f);
	}
	/// <summary>
	/// Each known popup removes itself under its own name, and an object with any other name stays
	/// on screen.
	/// </summary>
	void DoExit()
	{
		if(gameObject.name == "ScoreParticle")
		{
			RemoveGUIItemManager("ScoreParticle",null, null, _ScreenManager, 0, false);
		}
		if(gameObject.name == "GoalMiss")
		{
			RemoveGUIItemManager("GoalMiss",null, null, _ScreenManager, 0, false);
			
		}
		if(gameObject.name == "TimeOut")
		{
			RemoveGUIItemManager("TimeOut",null, null, _ScreenManager, 0, false);			
		}

		if(gameObject.name == "Bonus_Popup")
		{
			RemoveGUIItemManager("Bonus_Popup",null, null, _ScreenManager, 0, false);
		}
	}
	/// <summary>
	/// This runs for every popup name, so destroying any of them re-enables score adding and
	/// triggers UpdateScore.
	/// </summary>
	void OnDestroy()
	{
		GameModeHandler._instance._bIsScoreAdded = true;
		GameModeHandler._instance.UpdateScore();
		if(GamePlayScript._sInstance._GoPauseButton != null && !GameModeHandler._instance.IsInPause)
		{
			GamePlayScript._sInstance._GoPauseButton.SetActive(true);
		}
	}
}
