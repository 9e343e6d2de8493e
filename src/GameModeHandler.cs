/*
 * Drives the arcade and timed basketball modes each frame during play, and turns each shot's
 * result into score, coins, combos, extra balls or seconds, sounds and UI. Update calls the
 * routine for the current mode. The timed routine runs the clock and, once the goal flag is set,
 * calls GoalMade, which either scores the goal through ScoreBasedOnCombo and the ball features or
 * handles a miss. ScoreBasedOnCombo leaves the basket score, quick-shot bonus and rewards in
 * fields that UpdateScore, UpdateScoreWithDelay and ScoreUpdate read later, so it must run before
 * them. Combo, streak and reward counters live partly here and partly in the shared DataHandler.
 */
using UnityEngine;
using System;
using TorlaDex.CAction;
using UnityEngine.UI;
using TorlaDex.CEvent;

/// <summary>
/// Each feature belongs to one ball number in BasedOnBallSelection: ScoreIncrease to ball 1,
/// AddTimeAndBalls to 2, AddQuickshotTime to 3 and ComboShot to 4.
/// </summary>
public enum eBallFeatures { ScoreIncrease, AddTimeAndBalls, AddQuickshotTime, ComboShot }

public class GameModeHandler : MonoBehaviour
{
	/// <summary>
	/// Set in the constructor, so it points at this handler before Start has run.
	/// </summary>
	public static GameModeHandler _instance;
	/// <summary>
	/// Cleared after a miss and after timed-mode rewards; while it is set, running out of time does
	/// not offer a revive.
	/// </summary>
	public bool _bIsReleased = false;
	/// <summary>
	/// Seconds left in the timed mode; counted down in TimeAttackfunctionality and raised by
	/// AddTime and UpdateScore.
	/// </summary>
	public float _fRefTime;
	/// <summary>
	/// GoalMade treats true as a scored goal and false as a miss; the timed routine calls GoalMade
	/// only while this is true.
	/// </summary>
	public bool _bIsGoalDone = false;
	/// <summary>
	/// Chooses the perfect or normal score, coins, time and sound for a goal.
	/// </summary>
	public bool _bIsPerfectGoal = true;
	public PlayerWalking _PlayerWalkingScript;
	public CameraMovement _CameraMovingScript;
	/// <summary>
	/// Percent of a goal's basket plus bonus score given extra to ball 1; see ForSecondBall.
	/// </summary>
	public int _iScoreIncreasePercentage = 20;
	public bool _bIsScoreAdded = false;

	public bool _bCoinsPAgeFromGameover = true;
	/// <summary>
	/// Next combo count that grants a bonus: it starts at 3 and moves 3 past the combo each time it
	/// is reached (3, 6, 9). A value above 3 means a milestone was hit in the current combo, which
	/// switches to fire sounds.
	/// </summary>
	private int miRefCombo = 3;
	/// <summary>
	/// Above 0 right after a combo milestone; the next shot then costs no ball on a miss and is not
	/// counted as fired or as a goal made.
	/// </summary>
	private int miBonusRef = 0;

	/// <summary>
	/// Fill change per second in ParticleFillbar, so one sweep of the bar takes 0.2 s.
	/// </summary>
	private float mflFillBarAnimSpeed = 5;
	/// <summary>
	/// Buzzer threshold in seconds; lowered by one at each buzz, so the buzzer sounds once as time
	/// falls below each whole second from 5.
	/// </summary>
	private int miEndTime = 5;
	/// <summary>
	/// Visibility the board blink mesh gets at the next buzz; it flips each time.
	/// </summary>
	private bool mblink = true;

	/// <summary>
	/// private References;
	/// </summary>
	private DataHandler mDataHandler;
	private BBGameManager mBBGameManager;
	public bool IsInPause = false;

	private float mfTimereduce;
	private float mfLeftTimetoAdd;
	/// <summary>
	/// Consecutive misses; the third plays the fail animation and restarts the count.
	/// </summary>
	private int miGoalfail = 0;
	/// <summary>
	/// Goals in a row, used to raise the best-combo count shown.
	/// </summary>
	private int miGoalStreak = 0;

	/// <summary>
	/// 1 when the current goal counts toward goals made, 0 when it is the free shot after a
	/// milestone.
	/// </summary>
	private int mBasketVal;
	/// <summary>
	/// Misses absorbed so far by ball 4 before its combo resets.
	/// </summary>
	private int miComboFailcount = 0;
	private int miBasketScore;
	private int miBonusScore;
	private int miQuickShotScore;
	private int miquickShots;
	/// <summary>
	/// Extra score for ball 1, worked out once the score animation ends.
	/// </summary>
	private float mfSecondBallBonus = 0;
	public bool _BInputCancelation = false;
	/// <summary>
	/// Filler created on first use by SetQuickShotBarValue or FillBarAccleration and reused after
	/// that.
	/// </summary>
	private FillProgressAmountTo mFillingObjRef;
	/// <summary>
	/// Quick-shot bonus shown next to the basket score: 200 when the bar still had fill, else 0.
	/// </summary>
	private int miBonus;
	/// <summary>
	/// Balls to add in arcade mode: 1 on a combo reward; GoalMade resets it to 0.
	/// </summary>
	private int miBallsToAdd;
	private int miBallsAdded;
	/// <summary>
	/// Score before this goal's points, taken in ScoreBasedOnCombo; UpdateScoreWithDelay stops once
	/// the score reaches it plus the goal's points.
	/// </summary>
	private int mitotalScorevalue;
	private int mitotalCoinsevalue;
	/// <summary>
	/// Coin total last shown, so UpdateScore animates the counter only when it changes.
	/// </summary>
	private int miCoinsAddedvalue;
	/// <summary>
	/// Combo count that next grants a ball and 10 s: 5, then 10, 15 and so on.
	/// </summary>
	private int miAddBalsForcombo = 5;
	/// <summary>
	/// Each construction sets _instance to this object.
	/// </summary>
	private GameModeHandler ()
		: base()
	{
		_instance = this;
	}

	void Start ()
	{
		// Caches the shared handlers; Update reads mBBGameManager, so the game manager must exist
		// by the time this runs.
		mDataHandler = DataHandler._instance;
		mBBGameManager = BBGameManager.sInstance;
	}

	void Update ()
	{
		// Mode logic runs only in the play state; in any other state the clock does not count
		// down.
		if (mBBGameManager._eGameState == eGameState.GamePlay) {
			RunGameMode (mBBGameManager._eGameTypes);
		}
	}

	/// <summary>
	/// Sweeps the fill back and forth: it grows while the origin is 0, and once full the origin
	/// flips to 1 and it shrinks to empty, where the origin flips back to 0.
	/// </summary>
	private void ParticleFillbar (Image pimage)
	{
		if (pimage.fillOrigin == 0 && pimage.fillAmount < 1) {
			pimage.fillAmount += Time.deltaTime * mflFillBarAnimSpeed;
		} else if (pimage.fillOrigin == 0 && pimage.fillAmount >= 1) {
			pimage.fillOrigin = 1;
		}
		
		if (pimage.fillOrigin == 1 && pimage.fillAmount > 0) {
			pimage.fillAmount -= Time.deltaTime * mflFillBarAnimSpeed;
		} else if (pimage.fillOrigin == 1 && pimage.fillAmount <= 0) {
			pimage.fillOrigin = 0;
		}
	}

	private void RunGameMode (eGameTypes GameType)
	{
		switch (GameType) {
		case (eGameTypes.Arcade):
			ArcadeFunctionality ();
			break;
		
		case (eGameTypes.TimeAttack):
			if (IsInPause) {
				// Pausing in the timed mode moves the game out of play, so Update stops running
				// the clock until the play state returns.
				BBGameManager.sInstance._eGameState = eGameState.Pause;
			} else {
				TimeAttackfunctionality ();
			}
			break;
		}
	}
	public void AddBalls (int pballstoAdd)
	{
		DataHandler._instance._BallsRemaining += pballstoAdd;
		DataHandler._instance._iTotalBalls += pballstoAdd;
	}

	public void AddTime (float ptimeToadd)
	{
		// Only the timed mode (game state 2) takes extra time; otherwise the call does nothing.
		if (BBGameManager._siGameState == 2) {
			this._fRefTime += ptimeToadd;
		}
	}

	public void TimeAttackfunctionality ()
	{
		if (this._fRefTime > 0) {
			// While a goal result is pending, the clock pauses for that frame and GoalMade runs
			// instead.
			if (!_bIsGoalDone) {
				mfTimereduce = Time.deltaTime;
				this._fRefTime -= mfTimereduce;
				// The shown time is truncated, so 4.9 s displays as 4.
				DataHandler._instance._Timeremains = (int)this._fRefTime;
				// With the threshold starting at 5, this buzzes as time falls below 5, 4, 3, 2 and
				// 1 s, once each.
				if (_fRefTime < miEndTime && _fRefTime > 0) {
					miEndTime--;
					TimeOutBuzzer ();
				}
			} else {
				GoalMade ();
				_bIsGoalDone = false;
			}
		} else {
			// At zero, a goal still in flight is scored first. Otherwise revive is offered only if
			// no ball is in flight (none released, or its result came) and the game is not over yet.
			_fRefTime = 0;
			if (_bIsGoalDone) {
				GoalMade ();
				_bIsGoalDone = false;
			} else if (mBBGameManager._eGameState != eGameState.GameOver && !_bIsReleased) {
				// Resets the buzzer threshold for the next round of time.
				miEndTime = 5;
				_fRefTime = 0;
				GUIHandler._sinstance.ReviveCondition ();
			}
		}
	}

	public void ArcadeFunctionality ()
	{
		// Checked every frame in play, so ReviveCondition is called each frame while no balls
		// remain and the game is not over.
		if (mDataHandler._BallsRemaining == 0 && mBBGameManager._eGameState != eGameState.GameOver) {
			GUIHandler._sinstance.ReviveCondition ();
		}
	}

	public void ResetComboWastageFiredBallsInfo ()
	{
		// Can run before Start, so it fetches the data handler itself.
		if (mDataHandler == null) {
			mDataHandler = DataHandler._instance;
		}
		mDataHandler._WastageText = 0;
		mDataHandler._GoalsMadeText = 0;
		mDataHandler._TotalCombosText = 0;
		mDataHandler._BallsFiredText = 0;
		miGoalStreak = 0;
	}

	void PlaySuccessAnimation ()
	{
		if (mBBGameManager._eGameState != eGameState.Revive) {
			PlayerHandler._sinstance.StartSuccessSadAnimation (true, ePlayerState.Happy, eGameState.None);
			BBSideControlHandler.sinstance._AnimPlayer.Play ("Idle");
		}
		// Snaps the quick-shot bar full, then has the filler target full at speed 10.
		_instance.SetQuickShotBarValue (GamePlayScript._sInstance._ImgFillBarImage, 1);
		_instance.FillBarAccleration (GamePlayScript._sInstance._ImgFillBarImage, 1, 10);
	}

	void PlayerFailAnimation ()
	{
		if (mBBGameManager._eGameState != eGameState.Revive) {
			PlayerHandler._sinstance.StartSuccessSadAnimation (true, ePlayerState.Sad, eGameState.None);
			BBSideControlHandler.sinstance._AnimPlayer.Play ("Idle");
		}
	}

	/// <summary>
	/// Controls that are passed by Goal declaration Events.
	/// </summary>
	public void GoalMade ()
	{
		// Rewards are rebuilt from zero for each result.
		mfLeftTimetoAdd = 0;
		miBallsToAdd = 0;
		if (_bIsGoalDone) {
			GUIHandler._sinstance._PopupScreenManager.LoadGUIItemManager ("ScoreParticle");
			// The combo for this goal is the stored combo plus one; _CurrentCombos itself catches
			// up later, in UpdateScore.
			mDataHandler._iComboRef = mDataHandler._CurrentCombos;
			mDataHandler._iComboRef++;
			miGoalStreak++;
			// Raises the best-streak count only when the current streak beats it.
			if (miGoalStreak > mDataHandler._TotalCombosText) {
				mDataHandler._TotalCombosText++;
			}
			PerfectAndNormalGoalSounds ();
			// The shot right after a milestone is free: its goal is not counted as fired or made.
			if (miBonusRef > 0) {
				miBonusRef = 0;
				mBasketVal = 0;
			} else {
				mDataHandler._BallsFiredText++;
				mBasketVal = 1;
			}

			// Example: with miRefCombo at 3, the third goal in a row adds a bonus, makes the next
			// shot free, moves the milestone to 6 and plays the success animation 0.9 s later.
			if (miRefCombo == mDataHandler._iComboRef) {
				mDataHandler._BonusText++;
				miBonusRef++;
				miRefCombo = mDataHandler._iComboRef + 3;
				Invoke ("PlaySuccessAnimation", 0.9f);
			}

			// From combo 3 on, each goal gets the blast and fire effects and the ring flame is
			// hidden.
			if (mDataHandler._iComboRef >= 3) {
				Instantiate (ParticleHandler._instance._GoGoalBlastOnCombo);
				ParticleHandler._instance.AddFireParticle ();

				ParticleHandler._instance._GoRingflamePArticle.SetActive (false);
			} else {
				ParticleHandler._instance._GoRingflamePArticle.SetActive (true);
			}
			ScoreBasedOnCombo ();

			// In arcade the flag is cleared here; the timed routine clears it after this call
			// returns.
			if (mBBGameManager._eGameTypes == eGameTypes.Arcade) {
				this._bIsGoalDone = false;
			}
			BasedOnBallSelection (eBallFeatures.AddQuickshotTime);

			miGoalfail = 0;
			AcheivementsManager.instance._i250GoalsTask += 1;
			AcheivementsManager.instance._i25GoalsTask += 1;

			// The combo achievements record the current combo only while the milestone is above
			// each task's value.
			if (miRefCombo > AcheivementsManager.instance._iCombosTask1) {
				AcheivementsManager.instance._i10CombosTask = mDataHandler._iComboRef;
			}
			if (miRefCombo > AcheivementsManager.instance._iCombosTask2) {
				AcheivementsManager.instance._i25CombosTask = mDataHandler._iComboRef;
			}
		} else {
			mDataHandler._fFillBarReduceTime = mDataHandler._fFillBarActualValue;

			miGoalStreak = 0;
			_instance._bIsReleased = false;
			miGoalfail++;
			// Every third miss in a row plays the fail animation 0.3 s later.
			if (miGoalfail == 3) {
				miGoalfail = 0;
				Invoke ("PlayerFailAnimation", 0.3f);
			}


			// Empties the quick-shot bar, so the next goal gets no quick-shot bonus unless the bar
			// refills.
			SetQuickShotBarValue (GamePlayScript._sInstance._ImgFillBarImage, 0);
			BasedOnBallSelection (eBallFeatures.ComboShot);

			// A miss on the free shot after a milestone costs no ball and is not counted; the free
			// shot is used up either way.
			if (miBonusRef <= 0) {
				mDataHandler._BallsRemaining--;
				mDataHandler._WastageText++;
				mDataHandler._BallsFiredText++;
			}
			miBonusRef = 0;
		}
	}

	public void ResetCombos ()
	{
		// Breaks the current combo. If a milestone was reached (miRefCombo above 3) the fail
		// animation plays, and the milestone then returns to 3.
		ParticleHandler._instance.RemoveFireParticle ();
		mDataHandler._CurrentCombos = 0;
		mDataHandler._iComboRef = 0;
		if (miRefCombo > 3) {
			Invoke ("PlayerFailAnimation", 0.3f);
			miGoalfail = 0;
		}
		miRefCombo = 3;
	}

	private void TimeOutBuzzer ()
	{
		SoundHandler.instance.PlayOneShotClip (ePlayClip.TimeOutBuzzer);
		// Flips mblink so the board mesh blinks in step with each buzz.
		if (mblink) {
			mblink = false;	
		} else {
			mblink = true;
		}
		mBBGameManager.mboardBlinkmesh.SetActive (mblink);
	}

	public void FireBallThrowSound ()
	{
		// Fire sounds play only once a combo milestone has been hit in the current combo.
		if (miRefCombo > 3) {
			SoundHandler.instance.PlayOneShotClip (ePlayClip.FireBallThrow);
		}
	}

	void PerfectAndNormalGoalSounds ()
	{
		if (miRefCombo > 3) {
			if (_bIsPerfectGoal) {
				SoundHandler.instance.PlayOneShotClip (ePlayClip.FireBasketPerfect);
			} else {
				SoundHandler.instance.PlayOneShotClip (ePlayClip.FireBasketNormal);
			}
		} else {
			if (_bIsPerfectGoal) {
				SoundHandler.instance.PlayOneShotClip (ePlayClip.BasketPerfect);
			} else {
				SoundHandler.instance.PlayOneShotClip (ePlayClip.BasketNormal);
			}
		}
	}

	public void BasedOnBallSelection (eBallFeatures mBallFeatures)
	{
		switch (mBallFeatures) {
		case (eBallFeatures.ScoreIncrease):
			ForSecondBall ();
			break;
		
		case (eBallFeatures.AddTimeAndBalls):
			// Ball 2 gives 2 extra seconds on every goal; only the timed mode applies or shows
			// these seconds.
			if (mDataHandler.BallNumber == 2) {
				mfLeftTimetoAdd += 2;
			}
			break;
		case (eBallFeatures.AddQuickshotTime):
			// Ball 3 adds 3 s to the quick-shot timer, but only while that timer is below 1.5.
			if (mDataHandler.BallNumber == 3) {
				IncreaseQuickShotTimeSpan (3);
			}
			break;
		case (eBallFeatures.ComboShot):
			// Ball 4 absorbs one miss before the combo resets. The second miss resets it and
			// starts counting again from none.
			if (mDataHandler.BallNumber == 4 && mDataHandler._iComboRef > 0) {
				if (miComboFailcount >= 1) {
					ResetCombos ();
					miComboFailcount = 0;
				} else {
					miComboFailcount++;
				}
			} else {
				// Any other ball, or ball 4 with no combo, breaks the combo at the first miss.
				ResetCombos ();
			}
			break;
		}
	}

	private void ForSecondBall ()
	{
		mfSecondBallBonus = 0;
  		// Only ball 1 gets this bonus.
  		if (DataHandler._instance.BallNumber == 1) {
			// No bonus when the score before this goal was 0.
			if (mitotalScorevalue > 0) {
				// The integer division runs first: basket 150 plus bonus 200 gives 350 / 100 = 3,
				// times 20 = 60, so remainders under 100 add nothing.
				mfSecondBallBonus = ((miBasketScore + miBonusScore) / 100) * _iScoreIncreasePercentage;
			}
			mfSecondBallBonus = (int)mfSecondBallBonus;
		}
	}

	private void QuickShotBar ()
	{
		// Any fill left on the bar makes this goal a quick shot worth 200.
		if (GamePlayScript._sInstance._ImgFillBarImage.fillAmount > 0) {
			miBonusScore = 200;
			miquickShots++;
			// The consecutive quick-shot achievement takes the streak once the streak reaches the
			// task's count.
			if (miquickShots >= AcheivementsManager.instance._iquickshotCombos) {
				AcheivementsManager.instance._iContineous15QuickShot = miquickShots;
			}
			miBonus = 200;
			
		} else {
			// miBonusScore is not cleared here; UpdateScoreWithDelay clears it after the score is
			// added.
			miBonus = 0;
			miquickShots = 0;
		}
 	}

	private void IncreaseQuickShotTimeSpan (float mfTime)
	{
		if (mDataHandler._fFillBarReduceTime < 1.5f) {
			mDataHandler._fFillBarReduceTime += mfTime;
		}
	}

	public void PlayerWalkingSceen ()
	{

		// Hands control to the walking script and stops camera movement.
		_PlayerWalkingScript.enabled = true;
		_CameraMovingScript.enabled = false;
	}

	public void LoadGameModes ()
	{
		if (mBBGameManager == null) {
			mBBGameManager = BBGameManager.sInstance;
		}
		// 1 is arcade and 2 the timed mode; any other value loads nothing.
		switch (BBGameManager._siGameState) {
  		        case 1:

			CameraMovement._instance.StopMovingCam ();
			mBBGameManager._eGameTypes = eGameTypes.Arcade;

			GUIHandler._sinstance._MainScreenManager.LoadGUIItemManager ("Gameplay");

			// Only arcade returns flick control here.
			BBFlickItemHandler._sinstance.ReturnControl ();
			LevelHandler._instance.LoadLevels ();

			break;

		case 2:
			CameraMovement._instance.StopMovingCam ();
			mBBGameManager._eGameTypes = eGameTypes.TimeAttack;

			GUIHandler._sinstance._MainScreenManager.LoadGUIItemManager ("Gameplay");

			LevelHandler._instance.LoadLevels ();
			break;
	
		}
	}

	public void InputCancelation ()
	{
		// While the button is held and no cancel is showing, a pointer within 40 px of any screen
		// edge cancels the input.
		if (!_BInputCancelation && BBSideControlHandler.sinstance._IsbuttonDown) {
			if (Input.mousePosition.x > 40 && Input.mousePosition.x < Screen.width - 40) {
			} else {
				OnEnableCanCellationPopUp ();
			}

			if (Input.mousePosition.y > 40 && Input.mousePosition.y < Screen.height - 40) {
			} else {
				OnEnableCanCellationPopUp ();
			}
		}
	}

	void OnEnableCanCellationPopUp ()
	{
		GamePlayScript._sInstance._GoCancelIMG.SetActive (true);
		GamePlayScript._sInstance._GoCancelIMG.GetComponent<AnimationWithCurves_UI> ().Animate ();
		// Places the cancel image 1 unit along the UI camera ray through the pointer.
		GamePlayScript._sInstance._GoCancelIMG.transform.position = ObjectCollection.instance._UICamera.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition).GetPoint (1);
		_BInputCancelation = true;
		// Releases the button so the held input ends; the popup hides 0.5 s later.
		BBSideControlHandler.sinstance._IsbuttonDown = false;
		Invoke ("disableCancelation", 0.5f);

	}

	void disableCancelation ()
	{
		// Skips the cleanup if the gameplay script is gone by the time the delay ends.
		if (GamePlayScript._sInstance) {
			GamePlayScript._sInstance._GoCancelIMG.GetComponent<AnimationWithCurves_UI> ().StopAnimating ();
			GamePlayScript._sInstance._GoCancelIMG.SetActive (false);
			if (GamePlayScript._sInstance._ImgCancelLeft.enabled) {
				GamePlayScript._sInstance._ImgCancelLeft.enabled = false;
			}
			if (GamePlayScript._sInstance._ImgCancelTop.enabled) {
				GamePlayScript._sInstance._ImgCancelTop.enabled = false;
			}
			if (GamePlayScript._sInstance._ImgCancelRight.enabled) {
				GamePlayScript._sInstance._ImgCancelRight.enabled = false;
			}
			if (GamePlayScript._sInstance._ImgCancelDown.enabled) {
				GamePlayScript._sInstance._ImgCancelDown.enabled = false;
			}
		}
	}

	public void LoadLevelOnTapToPlay ()
	{
		GUIHandler._sinstance._MainScreenManager.RemoveGUIItemManager ("TapToPlay", null, null);
		SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);
		LoadGameModes ();

	}

	/// <summary>
	/// Controls that passed by Fill Bar UI.
	/// </summary>
	public void SetQuickShotBarValue (Image pimage, int mValue)
	{
		// Creates the filler once on a new object; later calls reuse it.
		if (mFillingObjRef == null) {
			mFillingObjRef = new GameObject ().AddComponent<FillProgressAmountTo> ();
		}
		// Sets the fill at once: 1 is full and 0 is empty.
		pimage.fillAmount = mValue;
		if (mValue == 0) {
			// An empty bar also turns the quick-shot bar off.
			GamePlayScript._sInstance.SetQuickBar (false);
		}
		mFillingObjRef.mProgressImage = null;
	}

	public void FillBarAccleration (Image pimage, float pfTargetValue, float pspeed)
	{
		if (mFillingObjRef == null) {
			mFillingObjRef = new GameObject ().AddComponent<FillProgressAmountTo> ();
		}
		// The filler moves the image toward the target at the given speed.
		mFillingObjRef.CFillProgressAmountTo (pimage, pfTargetValue, pspeed);
	}

	public void ScoreBasedOnCombo ()
	{
		// Clears this goal's basket score and balls added before they are rebuilt; QuickShotBar
		// sets the bonus first.
		_bIsScoreAdded = false;
		miBasketScore = 0;
		miBallsAdded = 0;
		QuickShotBar ();



		if (mDataHandler._iComboRef > 0) {
			// Example: with miAddBalsForcombo at 5, the fifth goal in a row grants 1 ball and 10 s
			// and moves the next reward to 10.
			if (mDataHandler._iComboRef >= miAddBalsForcombo) {
				miBallsToAdd = 1;
				miBallsAdded = 1;
				mfLeftTimetoAdd = 10;
				miAddBalsForcombo += 5;
			}
			if (_bIsPerfectGoal) {
				GUIHandler._sinstance._TeGoalTExt.text = GamePlayScript._sInstance._PerfectText[UnityEngine.Random.Range (0, GamePlayScript._sInstance._PerfectText.Count)];
				mitotalScorevalue = (int)mDataHandler._CurrentScore;
				// Example: 100 per goal at combo 4 gives 400.
				miBasketScore = mDataHandler._iScoreForEachGoal * mDataHandler._iComboRef;
				AddCoinsForGoal (1, 5);
				// Adds to the 10 s combo reward set above, so the timed mode adds 5 or 3 on top.
				mfLeftTimetoAdd += 5;
				AcheivementsManager.instance._iPerfectGoals += 1;
			} else {
				GUIHandler._sinstance._TeGoalTExt.text = GamePlayScript._sInstance._NormalText[UnityEngine.Random.Range (0, GamePlayScript._sInstance._NormalText.Count)];
				mitotalScorevalue = (int)mDataHandler._CurrentScore;
				miBasketScore = mDataHandler._iGoalForFumbleShot * mDataHandler._iComboRef;
				AddCoinsForGoal (1, 3);
				mfLeftTimetoAdd += 3;
			}
		} else {
			if (_bIsPerfectGoal) {
				GUIHandler._sinstance._TeGoalTExt.text = GamePlayScript._sInstance._PerfectText[UnityEngine.Random.Range (0, GamePlayScript._sInstance._PerfectText.Count)];
				mitotalScorevalue = (int)mDataHandler._CurrentScore;
				miBasketScore = mDataHandler._iScoreForEachGoal;
				AddCoinsForGoal (1, 5);
				// With no combo the time is set, not added, so it is 5 for a perfect goal or 3
				// otherwise.
				mfLeftTimetoAdd = 5;
				AcheivementsManager.instance._iPerfectGoals += 1;
			} else {
				GUIHandler._sinstance._TeGoalTExt.text = GamePlayScript._sInstance._NormalText[UnityEngine.Random.Range (0, GamePlayScript._sInstance._NormalText.Count)];
				mitotalScorevalue = (int)mDataHandler._CurrentScore;
				miBasketScore = mDataHandler._iGoalForFumbleShot;
				AddCoinsForGoal (1, 3);
				mfLeftTimetoAdd = 3;
			}
		}

		// Ball 2 adds 2 s on top of the time worked out above.
		BasedOnBallSelection (eBallFeatures.AddTimeAndBalls);
		GamePlayScript._sInstance._TeScoreOncombos.text = miBasketScore.ToString () + "    " + miBonus;


	}

	void AddCoinsForGoal (int pvalue, int pCoinsAward)
	{
		// The free shot after a milestone still earns coins but is not counted as a goal made.
		if (mBasketVal == 1) {
			mDataHandler._GoalsMadeText += pvalue;
		}
		mDataHandler._iAwardedCoins += pCoinsAward;
		// Kept for the coin line of the score panel.
		mCoins = pCoinsAward;
	}

	/// <summary>
	/// Controls that were called on Coins ,Balls, Combos
	/// </summary>
	public void UpdateScore ()
	{
		// The goal's points are added in five steps 0.1 s apart; for 500 points each step adds
		// 100.
		mScoreToAdd = (miBasketScore + miBonusScore) / 5;
		mScoreAdded = 0;
		mNoOfTimesAdded = 0;

		Invoke ("UpdateScoreWithDelay", 0.1f);

		// The coin counter animates only when the total changed since it was last shown.
		if (miCoinsAddedvalue != mDataHandler._iAwardedCoins) {
			miCoinsAddedvalue = mDataHandler._iAwardedCoins;
			GamePlayScript._sInstance._AWCCoins.Animate ();
			GamePlayScript._sInstance._TeCoins.text = string.Empty + mDataHandler._iAwardedCoins;
		}
		// The stored combo catches up here with the combo set in GoalMade, and its counter
		// animates.
		if (mDataHandler._iComboRef != mDataHandler._CurrentCombos) {
			mDataHandler._CurrentCombos = mDataHandler._iComboRef;
			GamePlayScript._sInstance._AWCCombos.Animate ();
		}
		// Game state 1 is arcade. miBallsToAdd is 1 only on a combo reward, otherwise 0.
		if (BBGameManager._siGameState == 1 && miBallsToAdd != 0) {
			AddBalls (miBallsToAdd);
			GamePlayScript._sInstance._AWCBalls.Animate ();
		}

		// In the timed mode the earned seconds are added and then cleared, and the released flag
		// drops, so running out of time can offer a revive.
		if (BBGameManager._siGameState == 2) {
			GamePlayScript._sInstance._AWCBalls.Animate ();
			this._fRefTime += mfLeftTimetoAdd;

			// Once the buzzer has started (threshold below 5), the threshold moves up by the whole
			// seconds added, so a threshold of 3 plus 8 s gives 11, and the board mesh is shown
			// again.
			if (miEndTime != 5) {
				this.miEndTime += (int)mfLeftTimetoAdd;
				mBBGameManager.mboardBlinkmesh.SetActive (true);
			}
			mfLeftTimetoAdd = 0;
			_instance._bIsReleased = false;
		}

	}

	void UpdateScoreWithDelay ()
	{
		// Steps until the score reaches the score before the goal plus the goal's points.
		if (mDataHandler != null && mDataHandler._CurrentScore < mitotalScorevalue + miBasketScore + miBonusScore) {
			// The fifth step adds whatever is left, so rounding in the step size loses nothing:
			// 333 points give four steps of 66 and a last one of 69.
			if (mNoOfTimesAdded == 4) {
				mScoreToAdd = miBasketScore + miBonusScore - mScoreAdded;
			}
			if (mDataHandler) {
				mDataHandler._CurrentScore += mScoreToAdd;
			}

			mNoOfTimesAdded++;
			mScoreAdded += mScoreToAdd;
			// Schedules the next step 0.1 s later.
			Invoke ("UpdateScoreWithDelay", 0.1f);
			GamePlayScript._sInstance._AWCScore.Animate ();
		} else {
			// Ball 1's bonus is worked out here, before the basket and bonus scores are cleared,
			// because it is based on them.
			BasedOnBallSelection (eBallFeatures.ScoreIncrease);
			mDataHandler._CurrentScore += mfSecondBallBonus;
			miBasketScore = 0;
			miBonusScore = 0;
			mfSecondBallBonus = 0;
		}
	}

	float mfValue;
	float mScoreToAdd, mScoreAdded, mNoOfTimesAdded, mfScorePerGoal;
	int mCoins;
  
	/// <summary>
	/// Controls that passed by Extended Panel Animation.
	/// </summary>
	public void ScoreUpdate (Text mtext)
	{
		// Divides out the combo to show the score for one goal: 400 at combo 4 shows 100. The
		// integer division drops any remainder.
		if (mDataHandler._iComboRef != 0) {
			mfScorePerGoal = miBasketScore / mDataHandler._iComboRef;
		} else {
			mfScorePerGoal = miBasketScore;
		}
  		// Arcade shows the balls added; the timed mode shows the seconds to add.
  		if (BBGameManager._siGameState == 1) {
			ShowScore (miBonusScore, mfScorePerGoal,
			           mDataHandler._iComboRef, miBallsAdded, mtext, mCoins);
		} else {
			ShowScore (miBonusScore, mfScorePerGoal,
			           mDataHandler._iComboRef, mfLeftTimetoAdd, mtext, mCoins);
		}
	}

	/// <summary>
	/// Controls that passed To Each Panel that is extended while ball hit the goal.
	/// </summary>
	void ShowScore (int pBonus, float pScore, int pCombos, float pBallrTime, Text mChangeText, int pCoins)
	{
		

		if (GUIHandler._sinstance._TeScore != null) {
			GUIHandler._sinstance._TeScore.text = "+" + pScore;
		}
		// With both a quick-shot bonus and at least 1 ball or second, every row is used and coins
		// go in the spare slot; otherwise coins take whichever row is free.
		if (pBonus > 0 && pBallrTime >= 1) {
			if (pBonus > 0) {
				GUIHandler._sinstance._TeQuickText.text = "Quick Shot Bonus     ";
				GUIHandler._sinstance._TeQuickValue.text = string.Empty + pBonus;
			}
			if (pBallrTime > 0) {
				if (BBGameManager._siGameState == 1) {
					GUIHandler._sinstance._TeBallrTime.text = "      Ball";
				}
				if (BBGameManager._siGameState == 2) {
					GUIHandler._sinstance._TeBallrTime.text = "      Time";
				}

				GUIHandler._sinstance._TeBallsText.text = "      " + pBallrTime;
			}
			if (GUIHandler._sinstance._TeCoinsText != null) {

				GUIHandler._sinstance._TeAnyText.text = "            Coins";
				// Moves the coins text to the spare slot by copying that slot's position from its
				// animation state at index 2.
				GUIHandler._sinstance._TeCoinsText.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position = GUIHandler._sinstance._TeAnyValue.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position;
				GUIHandler._sinstance._TeCoinsText.text = "           +" + pCoins;
			}
		} else {
			if (pBonus > 0) {
				GUIHandler._sinstance._TeQuickText.text = "Quick Shot Bonus";
				GUIHandler._sinstance._TeQuickValue.text = string.Empty + pBonus;

				if (GUIHandler._sinstance._TeCoinsText != null) {

					// Bonus only: the ball or time row is free, so coins take it.
					GUIHandler._sinstance._TeBallrTime.text = "Coins";
					GUIHandler._sinstance._TeCoinsText.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position = GUIHandler._sinstance._TeBallsText.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position;
					GUIHandler._sinstance._TeCoinsText.text = "+" + pCoins;
				}
 			} else if (pBallrTime > 0) {
				if (BBGameManager._siGameState == 1) {
					GUIHandler._sinstance._TeBallrTime.text = "Ball";
				}
				if (BBGameManager._siGameState == 2) {
					GUIHandler._sinstance._TeBallrTime.text = "Time";
				}

				GUIHandler._sinstance._TeBallsText.text = string.Empty + pBallrTime;
 

				if (GUIHandler._sinstance._TeCoinsText != null) {

					// Ball or time only: the quick-shot row is free, so coins take it.
					GUIHandler._sinstance._TeQuickText.text = "Coins";
					GUIHandler._sinstance._TeCoinsText.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position = GUIHandler._sinstance._TeQuickValue.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position;
					GUIHandler._sinstance._TeCoinsText.text = "+" + pCoins;
				}
			} else {
				if (GUIHandler._sinstance._TeCoinsText != null) {
					// Neither: coins go in the spare slot.
					GUIHandler._sinstance._TeAnyText.text = "Coins";
					GUIHandler._sinstance._TeCoinsText.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position = GUIHandler._sinstance._TeAnyValue.GetComponent<GUIAnimator> ()._GUIAnimationState [2]._Position;
					GUIHandler._sinstance._TeCoinsText.text = "+" + pCoins;
				}
			}
		}
		if (GUIHandler._sinstance._TeCombos != null) {
			 GUIHandler._sinstance._TeCombos.text = " X  " + pCombos;
		} 
 	
		
	}
}
