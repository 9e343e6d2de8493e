/*
 * Keeps the in-game HUD labels in step with DataHandler's counters, and runs the coin-reward
 * animation and the revive and game-over screen flow. Each counter has a list of Text labels. Its
 * Add method drops destroyed labels, registers the new one and writes the current value into every
 * label in the list. TextMoveing runs a coin reward: waittoreachtarget moves a RectTransform
 * toward a target each frame, then WaitForCoinsUpdate adds the coins to DataHandler in steps.
 * While one reward runs, mIsOneStateExecuting makes later rewards wait in waitforSometime.
 * ReviveCondition goes through ParticleDisable to swap screens after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public enum eScreenState { None, FromMainMenu, FromPlayerShop, FromRevive }

public class GUIHandler : MonoBehaviour
{
    /// <summary>
    /// Set from the constructor, so it points at the most recently constructed instance before any
    /// Awake runs.
    /// </summary>
    public static GUIHandler _sinstance;

    public ScreenManager _MainScreenManager;
    public ScreenManager _SubScreenManager;
    public ScreenManager _PopupScreenManager;
    public ScreenManager _SmScoreManager;


    public string _StrPrevScreenname;
    public string _StrBallLoadedFrom;
    public string _StrPlayerLoadedForm;

    /// <summary>
    /// Holds an eScreenState value cast to int; starts at None.
    /// </summary>
    public int _iScreenState = (int)eScreenState.None;

    public Text _TeScore;
    public Text _TeCombos;
    public Text _TeBallrTime;
    public Text _TeGoalTExt;
    public Text _TeQuickText;
    public Text _TeQuickValue;
    public Text _TeBallsText;
    public Text _TeAnyText;
    public Text _TeAnyValue;
    public Text _TeAnyBallsTimeValue;
    public Text _TeCoinsText;

    /// <summary>
    /// Labels showing DataHandler._TotalCoins; each list below mirrors one DataHandler field,
    /// matched in its Update method. A label can be destroyed while still listed, which is why
    /// every Add method prunes nulls first.
    /// </summary>
    List<Text> mScoreUpdate = new List<Text>();
    List<Text> mGoals = new List<Text>();
    List<Text> mWastage = new List<Text>();
    List<Text> mFired = new List<Text>();
    List<Text> mCombos = new List<Text>();
    List<Text> mBonus = new List<Text>();
    List<Text> mTimeRemains = new List<Text>();
    List<Text> mBallsRemains = new List<Text>();
    List<Text> mCurrentScore = new List<Text>();
    List<Text> mCurrentCombos = new List<Text>();

    /// <summary>
    /// Cached in Awake; AssignTimeAttackModeUI reads the game state through it, so it is null if
    /// that method runs before Awake.
    /// </summary>
    BBGameManager mBBGameManager;

    GUIHandler()
    {
        _sinstance = this;
    }

    void Awake()
    {
        mBBGameManager = BBGameManager.sInstance;
    }

    /// <summary>
    /// Registers a coin label, refreshes all coin labels and shrinks long numbers: 12345 renders as
    /// " 12345", six characters with the leading space, and gets size 19; 123456 renders with seven
    /// and gets 18. Shorter texts keep whatever size they already had.
    /// </summary>
    public void AddTextToList(Text pText)
    {
        RemoveNullText(mScoreUpdate);
        mScoreUpdate.Add(pText);
        UpdateCoinsText();
        foreach (Text Item in mScoreUpdate)
        {
            if (Item.text.Length > 5)
                Item.fontSize = 19;
            if (Item.text.Length > 6)
                Item.fontSize = 18;
        }

    }
    public void UpdateCoinsText()
    {
        UpdateText(mScoreUpdate, DataHandler._instance._TotalCoins);
        RemoveNullText(mScoreUpdate);
        foreach (Text Item in mScoreUpdate)
        {
            if (Item.text.Length > 5)
                Item.fontSize = 19;
            if (Item.text.Length > 6)
                Item.fontSize = 18;
        }

    }
    /// <summary>
    /// Same pattern as every Add method below: prune destroyed labels, register, then write the
    /// current DataHandler value so the new label is correct at once.
    /// </summary>
    public void AddGoalsText(Text pText)
    {
        RemoveGoalText();
        mGoals.Add(pText);
        UpdateGoalsText();
    }
    public void UpdateGoalsText()
    {
        UpdateText(mGoals, DataHandler._instance._GoalsMadeText);
    }
    void RemoveGoalText()
    {
        RemoveNullText(mGoals);
    }
    public void AddWastageText(Text pText)
    {
        RemoveWastageText();
        mWastage.Add(pText);
        UpdateWastageText();

    }
    public void UpdateWastageText()
    {
        UpdateText(mWastage, DataHandler._instance._WastageText);
    }
    void RemoveWastageText()
    {
        RemoveNullText(mWastage);

    }
    public void AddFiredText(Text pText)
    {
        RemoveFiredText();
        mFired.Add(pText);
        UpdateFiredText();
    }
    public void UpdateFiredText()
    {
        UpdateText(mFired, DataHandler._instance._BallsFiredText);
    }
    void RemoveFiredText()
    {
        RemoveNullText(mFired);
    }
    public void AddCombosText(Text pText)
    {
        RemoveCombosText();
        mCombos.Add(pText);
        UpdateCombosText();
    }
    public void UpdateCombosText()
    {
        UpdateText(mCombos, DataHandler._instance._TotalCombosText);
    }
    void RemoveCombosText()
    {
        RemoveNullText(mCombos);
    }
    public void AddBonusText(Text pText)
    {
        RemoveBonusText();
        mBonus.Add(pText);
        UpdateBonusText();
    }
    public void UpdateBonusText()
    {
        UpdateText(mBonus, DataHandler._instance._BonusText);
    }
    void RemoveBonusText()
    {
        RemoveNullText(mBonus);
    }
    public void AddTimeRemainsText(Text pText)
    {
        RemoveTimeRemainsText();
        mTimeRemains.Add(pText);
        UpdateTimeRemainsText();
    }
    public void UpdateTimeRemainsText()
    {
        UpdateText(mTimeRemains, DataHandler._instance._Timeremains);
    }
    void RemoveTimeRemainsText()
    {
        RemoveNullText(mTimeRemains);
    }
    public void AddBallsRemainingText(Text pText)
    {
        RemoveBallsRemainingText();
        mBallsRemains.Add(pText);
        UpdateBallsRemainingText();
    }
    public void UpdateBallsRemainingText()
    {
        UpdateText(mBallsRemains, DataHandler._instance._BallsRemaining);
    }
    void RemoveBallsRemainingText()
    {
        RemoveNullText(mBallsRemains);
    }
    public void AddCurrentScoreText(Text pText)
    {
        RemoveCurrentScoreText();
        mCurrentScore.Add(pText);
        UpdateCurrentScoreText();
    }
    public void UpdateCurrentScoreText()
    {
        UpdateText(mCurrentScore, DataHandler._instance._CurrentScore);
    }
    void RemoveCurrentScoreText()
    {
        RemoveNullText(mCurrentScore);
    }
    public void AddCurrentCombosText(Text pText)
    {
        RemoveCurrentCombosText();
        mCurrentCombos.Add(pText);
        UpdateCurrentCombosText();

    }
    public void UpdateCurrentCombosText()
    {
        UpdateText(mCurrentCombos, DataHandler._instance._CurrentCombos);
    }
    void RemoveCurrentCombosText()
    {
        RemoveNullText(mCurrentCombos);
    }
    /// <summary>
    /// Negative values show as "0"; others get a leading space, so 42.5 becomes " 42.5". Null
    /// entries are skipped here rather than removed.
    /// </summary>
    void UpdateText(List<Text> mList, float pfValue)
    {

        foreach (Text item in mList)
        {
            if (item != null)
            {

                if (pfValue < 0)
                    item.text = "0";
                else
                    item.text = " " + Mathf.Abs(pfValue);
            }
        }
    }
    void RemoveNullText(List<Text> pList)
    {
        // Walks backwards so RemoveAt does not shift an unvisited entry into the current index;
        // Unity's == null also matches destroyed objects.
        for (int i = pList.Count - 1; i >= 0; i--)
        {
            if (pList[i] == null)
            {
                pList.RemoveAt(i);
            }
        }

    }
    /// <summary>
    /// One step of the move, restarted by name with zero delay, so it repeats about once a frame
    /// while _isReachedTarget is true and the mover is more than about 0.03 units (the square root
    /// of 0.001) from the target.
    /// </summary>
    IEnumerator waittoreachtarget(float mtime)
    {
        yield return new WaitForSeconds(mtime);
        if (mTextAnimate)
        {

            mTextAnimate.Animate();
            tDiffPosition = mTargetRT.position - mCurrentRT.position;

        }
        else
            tDiffPosition = Vector3.zero;
        // Without an animated text the distance counts as zero, so the move is skipped and
        // counting starts straight away.
        if (Vector3.SqrMagnitude(tDiffPosition) >= 0.001f && _isReachedTarget)
        {

            // The step scales with frame time, so the mover travels mSpeed units per second.
            mCurrentRT.position = Vector3.MoveTowards(mCurrentRT.position, mTargetRT.position, Time.deltaTime * mSpeed);
            StartCoroutine("waittoreachtarget", 0f);

        }
        else
        {
            // Arrival, or no mover: stops the pulse, clears _isReachedTarget, restores the scale
            // one second later, starts the coin count and hides the mover.
            if (mTextAnimate)
            {
                mTextAnimate.StopAnimating();
            }
            _isReachedTarget = false;
            Invoke("StopUIanimation", 1);
            StopCoroutine("waittoreachtarget");
            StartCoroutine("WaitForCoinsUpdate", 0);
            if (mCurrentRT)
            {
                mCurrentRT.gameObject.SetActive(false);
            }
            mTargetRT = null;
            mSpeed = 0;
        }

    }

    /// <summary>
    /// Run by Invoke one second after arrival; resets the animated text's scale to the localScale
    /// recorded from the mover in TextMoveing.
    /// </summary>
    void StopUIanimation()
    {
        if (mTextAnimate != null)
        {

            mTextAnimate.StopAnimating();
            mTextAnimate.GetComponent<RectTransform>().localScale = mCurrentScle;
        }
    }

    /// <summary>
    /// State shared by the move and count coroutines for the one reward being run; TextMoveing and
    /// waitforSometime fill it in.
    /// </summary>
    RectTransform mCurrentRT;
    RectTransform mTargetRT;
    float mSpeed;
    int mitotalCoins;
    int miCurrentCoins;
    Text mText;
    AnimationWithCurves_UI mTextAnimate;
    Vector3 tDiffPosition;
    /// <summary>
    /// True while a move is in progress, despite its name; cleared on arrival.
    /// </summary>
    public bool _isReachedTarget = false;
    int mitotalCost;
    int miCurrentCost;
    int miAddedCost;
    int miNoOfTimesAdded = 0;
    int micostToAdd;
    int mCoinsAddWithin;
    /// <summary>
    /// Set when a reward starts and cleared only when WaitForCoinsUpdate reaches the total, so it
    /// spans both the move and the count.
    /// </summary>
    bool mIsOneStateExecuting = false;
    Vector3 mCurrentScle;
    public bool _bApplicationLoaded = false;

    /// <summary>
    /// pCoinsAddingTime is the number of steps the reward is split into; it must not be zero, since
    /// the step size is divided by it.
    /// </summary>
    public void TextMoveing(RectTransform mCurrentPosi, RectTransform mtargetposi, float pSpeed, int pTotalCoinsValue, int pCurrentCoins, AnimationWithCurves_UI pTextToAnimate, int pCoinsAddingTime)
    {
        if (!_isReachedTarget && !mIsOneStateExecuting)
        {
            mIsOneStateExecuting = true;
            mCurrentRT = mCurrentPosi;
            mTargetRT = mtargetposi;
            mSpeed = pSpeed;
            miCurrentCost = miCurrentCoins = pCurrentCoins;
            mitotalCost = mitotalCoins = pTotalCoinsValue;
            mTextAnimate = pTextToAnimate;
            _isReachedTarget = true;
            mCoinsAddWithin = pCoinsAddingTime;
            // Integer step: current 100 and total 250 over 4 steps gives 37; the last step takes
            // the remainder in WaitForCoinsUpdate.
            micostToAdd = (mitotalCost - miCurrentCost) / mCoinsAddWithin;
            miAddedCost = 0;
            mCurrentScle = mCurrentPosi.localScale;

            StartCoroutine("waittoreachtarget", 0f);

            miNoOfTimesAdded = 0;
        }
        else
        {
            // Busy: retry after 0.1 s, repeating until the running reward finishes.
            StartCoroutine(waitforSometime(0.1f, mCurrentPosi, mtargetposi, pSpeed, pTotalCoinsValue, pCurrentCoins, pTextToAnimate, pCoinsAddingTime));
        }
    }
    /// <summary>
    /// If the mover still exists, the call goes back through TextMoveing; if it has been destroyed
    /// and nothing is running, the coins are still counted, with no movement.
    /// </summary>
    IEnumerator waitforSometime(float mtime, RectTransform mCurrentPosi, RectTransform mtargetposi, float pSpeed, int pTotalCoinsValue, int pCurrentCoins, AnimationWithCurves_UI pTextToAnimate, int pCoinsAddWithin)
    {
        yield return new WaitForSeconds(mtime);
        if (mCurrentPosi)
        {
            TextMoveing(mCurrentPosi, mtargetposi, pSpeed, pTotalCoinsValue, pCurrentCoins, pTextToAnimate, pCoinsAddWithin);
        }
        else if (!_isReachedTarget && !mIsOneStateExecuting)
        {
            // Waits, as TextMoveing does, until no earlier run is still counting, then holds the
            // next ones back until this count ends.
            mIsOneStateExecuting = true;
            miCurrentCost = miCurrentCoins = pCurrentCoins;
            mitotalCost = mitotalCoins = pTotalCoinsValue;
            micostToAdd = (mitotalCost - miCurrentCost) / mCoinsAddWithin;
            miAddedCost = 0;
            miNoOfTimesAdded = 0;
            StartCoroutine("WaitForCoinsUpdate", 0.01f);
        }
        else
        {
            StartCoroutine(waitforSometime(0.1f, mCurrentPosi, mtargetposi, pSpeed, pTotalCoinsValue, pCurrentCoins, pTextToAnimate, pCoinsAddWithin));
        }

    }
    /// <summary>
    /// Adds one step to DataHandler._TotalCoins every 0.1 s. With current 100, total 250 and 4
    /// steps the running count goes 137, 174, 211, then the fourth step is 250 - (100 + 111) = 39,
    /// ending at 250. If the gap is smaller than the step count, the early steps are 0 and the last
    /// step adds all of it. A total at or below the current value ends at once.
    /// </summary>
    IEnumerator WaitForCoinsUpdate(float mtime)
    {
        yield return new WaitForSeconds(mtime);
        if (miCurrentCoins < mitotalCoins)
        {
            if (miNoOfTimesAdded == mCoinsAddWithin - 1)
            {
                micostToAdd = (mitotalCost - (miCurrentCost + miAddedCost));
            }
            miCurrentCoins = miCurrentCoins + micostToAdd;
            miAddedCost = miAddedCost + micostToAdd;
            DataHandler._instance._TotalCoins = DataHandler._instance._TotalCoins + micostToAdd;
            miNoOfTimesAdded++;
            // The sound plays only while the mover has not been destroyed; a deactivated mover
            // still counts.
            if (mCurrentRT)
                SoundHandler.instance.PlayOneShotClip(ePlayClip.CoinsAdd);
            StartCoroutine("WaitForCoinsUpdate", 0.1f);

        }
        else
        {
            mIsOneStateExecuting = false;
            StopCoroutine("WaitForCoinsUpdate");
        }
    }

    public void AssignArcadeModeUI(Text pchangeText, Text pShowtext)
    {
        // Counters reset only for a fresh start; resuming from Pause or Revive keeps the balls
        // fired and remaining.
        if (BBGameManager.sInstance._eGameState != eGameState.Pause
           && BBGameManager.sInstance._eGameState != eGameState.Revive)
        {
            GameModeHandler._instance.ResetComboWastageFiredBallsInfo();
            DataHandler._instance._BallsFiredText = 0;
            DataHandler._instance._iTotalBalls = DataHandler._instance._iBallsOfferd;
            DataHandler._instance._BallsRemaining = DataHandler._instance._iTotalBalls;
        }
        pchangeText.text = "Balls Left ";
        pShowtext.enabled = true;
    }
    public void AssignTimeAttackModeUI(Text pchangeText, Text pShowtext)
    {
        if (mBBGameManager._eGameState != eGameState.Pause
           && mBBGameManager._eGameState != eGameState.Revive)
        {
            GameModeHandler._instance.ResetComboWastageFiredBallsInfo();
            GameModeHandler._instance._fRefTime = DataHandler._instance._fTimeOffers;
        }
        pchangeText.text = "Time Left ";
        // Unlike the arcade variant, the shown label is registered so it tracks _Timeremains.
        _sinstance.AddTimeRemainsText(pShowtext);
        pShowtext.enabled = true;
    }
    /// <summary>
    /// Value 1 swaps the gameplay screen for the revive popup; 2 shows the time-out popup, zeroes
    /// the reference time, then runs case 1 after 1.3 s; any other value does nothing after the
    /// wait.
    /// </summary>
    IEnumerator ParticleDisable(float waitTime, int vale)
    {
        yield return new WaitForSeconds(waitTime);
        switch (vale)
        {
            case 1:
                _sinstance._MainScreenManager.RemoveGUIItemManager("Gameplay");
                _sinstance._PopupScreenManager.LoadGUIItemManager("Revive");
                SoundHandler.instance.PlayOneShotClip(ePlayClip.Revive);
                break;
            case 2:
                SoundHandler.instance.PlayOneShotClip(ePlayClip.TimeOutPopUP);
                _PopupScreenManager.LoadGUIItemManager("TimeOut");
                GameModeHandler._instance._fRefTime = 0;
                StopCoroutine("ParticleDisable");
                StartCoroutine(ParticleDisable(1.3f, 1));
                break;
        }
    }
    public void ReviveCondition()
    {
        BBGameManager.sInstance._eGameState = eGameState.Revive;
        BBSideControlHandler.sinstance.SetPlayerState(ePlayerState.Idle);
        BBSideControlHandler.sinstance._AnimPlayer.Stop();
        // State 2 always reaches the revive popup, sooner if the score was already added; state 1
        // gets there only when the score was added, after 0.6 s; any other state only starts a
        // wait that does nothing.
        if (BBGameManager._siGameState == 2)
        {
            if (!GameModeHandler._instance._bIsScoreAdded)
            {
                StartCoroutine(ParticleDisable(0.9f, 2));
            }
            else
            {
                StartCoroutine(ParticleDisable(0, 2));
            }
        }
        else if (BBGameManager._siGameState == 1)
        {
            if (GameModeHandler._instance._bIsScoreAdded)
            {
                StartCoroutine(ParticleDisable(0.6f, 1));
            }
        }
        else
        {
            StartCoroutine(ParticleDisable(0, 0));
        }
    }
    public void OnGameOver(GuiItemsManagerExtended mGuiItemsManagerExtended)
    {
        // Marks the game over before passing Revive and Gameover, with the main and popup
        // managers, to the extended manager.
        BBGameManager.sInstance._eGameState = eGameState.GameOver;
        mGuiItemsManagerExtended.RemoveGUIItemManager("Revive", "Gameover", _sinstance._MainScreenManager,
            _sinstance._PopupScreenManager, 0, false, 0);
    }
    public void DisplayLoadingScreen()
    {
        // Does nothing until _bApplicationLoaded is set; Time.timeScale is reset to 1 so the new
        // scene does not inherit a paused or slowed clock.
        if (_bApplicationLoaded == true)
        {
            Application.LoadLevel("SideControl");
            Time.timeScale = 1;
        }
    }
    public void PlayScaleAnimation(GameObject Scalingobj)
    {
        // The pulse plays for a second; CAfterDelay then calls ReceivedCallBackToStopAnimation.
        Scalingobj.GetComponent<Animator>().SetInteger("PlayIndex", 1);
        new GameObject("CAfterDelay").AddComponent<CAfterDelay>().StartNewDelay(Scalingobj, 1f);
    }
    public void ReceivedCallBackToStopAnimation(GameObject Scalingobj)
    {
        // Setting PlayIndex back to 0 ends the pulse started by PlayScaleAnimation.
        Scalingobj.GetComponent<Animator>().SetInteger("PlayIndex", 0);
    }
}
