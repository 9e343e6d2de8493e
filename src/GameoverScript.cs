/*
 * Runs the game-over screen. Start banks the round's coins, fills the score texts and the best
 * score for the current mode, feeds the achievements and starts the entry animation. When that
 * animation ends, a coroutine fills the score bar in small steps toward score/12000, and the bar's
 * final value picks a coin bonus tier, which is animated into the coin total. The buttons lead to
 * the Coins page, Retry, Main Menu, Share, LeaderBoard or the details panel, and Retry and Main
 * Menu both pass through the loading canvas. Start must run before the entry callback, because it
 * sets mDataHandler and mfCoinsCollected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameoverScript : GuiItemsManagerExtended
{
	bool mbCrossPromotion;
	public AnimationWithCurves_UI _AWCHighScore;
	public AnimationWithCurves_UI _AWCMainMenu;
	public AnimationWithCurves_UI _AWCRetry;
	public AnimationWithCurves_UI _AWCShare;
	public AnimationWithCurves_UI _AwcLeaderBoard;
	public Text _TeCoins;
	public Text _TeTotalBalls;
	public Text _TeWastedBalls;
	public Text _TeBasket;
	public Text _TeScore;
	public Text _TeCombos;
	public Text _Tebonus;
	public Text _TeCoinsGained;
	public Text _TeBestScore;
	public Text _TeGamoOverTitle;
	public Text _HighScoreText;

	public Text _TeCoinsMoving;
	public Slider _BonusScoreSlider;

	public GameObject _GoBarParticle;
	public GameObject _GoBarStarParticle;
	public GameObject _GoHighScoreParticle;

    #region AddBonusScoreVariables
	public AnimationWithCurves_UI _AwUI20Coins;
	public AnimationWithCurves_UI _AwUI40Coins;
	public AnimationWithCurves_UI _AwUI80Coins;
	public AnimationWithCurves_UI _AwUI200Coins;
	
	public Text _TeScoreBonus2;
	public Text _TeScoreBonus3;
	public Text _TeScoreBonus4;
	public Text _TeScoreBonus5;
	
	public Text _TeCoins1;
	public Text _TeCoins2;
	public Text _TeCoins3;
	public Text _TeCoins4;
	
	public Text _TeHighScoreText;
	public Text _TeMoveScoreBonus1;
    #endregion
	
	#region Share&LeaderBoard
	public Image _ImgLeaderboard;
	public Image _ImgShare;
	public Text _TeLeaderBoard;
	public Text _TeShare;
	#endregion

	public GameObject _GoGameDetails;

    #region private Variables
	private DataHandler mDataHandler;
	private GUIHandler mGUIHandler;

    private float mfCoinsCollected;
    
	/// <summary>
	/// Chooses the ad index used when leaving: 1 while false and 0 when true. Start sets it to
	/// false.
	/// </summary>
	private bool mISAddAlreadyShown;
    #endregion

	/// <summary>
	/// Runs only after the entry animation finishes, so the bar fill and bonus coins start on a
	/// fully shown screen. A score equal to the stored best of its mode also counts as a new high
	/// score here.
	/// </summary>
	public void OnEntryAnimationCompleted()
    {
		// A _siGameState of 1 compares against the Arcade best. Any other value compares against
		// the Time Attack best.
		if (mDataHandler._CurrentScore >= (BBGameManager._siGameState == 1 ? mDataHandler._BestScoreArcade : mDataHandler._BestScoreTimeAttack)) {
			_GoHighScoreParticle.SetActive(true);
		}
		
		AddScore ();
		// The first step of the bar fill waits 0.05 seconds. Each later step waits 0.01 seconds.
		StartCoroutine("UpdateBonusSlider", 0.05f);
		
    }
    private void DoEntry()
	{
		BeginEntry(OnEntryAnimationCompleted);
	}

	#region Start & Update

	[SerializeField] GameObject _ShareButton;
	[SerializeField] GameObject _BtnLeaderBoard;

	void BuiltTypeCheck()
	{
		// Custom and CustomWithQuit builds both hide the share and leaderboard buttons. Other
		// build types leave those buttons as they are set in the scene.
		switch(ExternalInterfaceHandler.Instance.BuildType)
		{
		case eEXTERNAL_Build_Type.Custom:
		{
			if(_ShareButton != null)
			{
				_ShareButton.SetActive(false);
			}
			if(_BtnLeaderBoard != null)
			{
				_BtnLeaderBoard.SetActive(false);
			}
		}
		break;
		case eEXTERNAL_Build_Type.CustomWithQuit:
		{
			if(_ShareButton != null)
			{
				_ShareButton.SetActive(false);
			}
			if(_BtnLeaderBoard != null)
			{
				_BtnLeaderBoard.SetActive(false);
			}
		}
		break;
			
		}
	}

	void Awake()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"3");
	}

	void Start () {
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication,string.Empty);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		BeginEntry();
		BuiltTypeCheck();

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"GameOverScreen");

		// The bar particles start on layer 8. UpdateBonusSlider moves them to layer 5, Unity's
		// default UI layer, once the bar target passes the first tier.
		_GoBarStarParticle.layer = 8;
		_GoBarParticle.layer = 8;

		// Cached here because the code below, AddCoins and the entry callback all read these
		// fields.
		mDataHandler = DataHandler._instance;
		mGUIHandler = GUIHandler._sinstance;

		// The flag is false only when this screen is rebuilt on return from the Coins page. In
		// that case the banking of the round's coins, the entry animation and the bonus are
		// skipped once, and the flag is reset for the next visit.
		if (GameModeHandler._instance._bCoinsPAgeFromGameover) {
			DataHandler._instance._TotalCoins += mDataHandler._iAwardedCoins;
			DoEntry();
		} else {
			GameModeHandler._instance._bCoinsPAgeFromGameover = true;
		}
		
		// The music is restarted only when another clip is loaded, so a main menu track that is
		// already playing keeps going.
		if (SoundHandler.instance._MusicSource.clip != SoundHandler.instance._AcMainMenu) {
			SoundHandler.instance.PlayBackGroundMusic(ePlayBackground.MainMenu);
		}

		BBGameManager.sInstance._eGameState = eGameState.GameOver;

		//FOR DISPLAYING THE GAMEOVER REASON, INDICATION FOR THE PLAYER.

		if (BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade) {
			_TeGamoOverTitle.text = " Out Of Balls ! ";
		} else {
			_TeGamoOverTitle.text = " Time Up ";
		}
		
		GUIHandler._sinstance.AddFiredText (_TeTotalBalls);
		GUIHandler._sinstance.AddWastageText (_TeWastedBalls);
		GUIHandler._sinstance.AddGoalsText (_TeBasket);
		GUIHandler._sinstance.AddCombosText (_TeCombos);
		mGUIHandler.AddCurrentScoreText (_TeScore);
		// The awarded coins were added to the total above, on the first Start only, before any
		// bonus. The bonus step later reads this updated total.
		mfCoinsCollected = mDataHandler._iAwardedCoins;
		
		_TeCoinsGained.text = " " + mfCoinsCollected;
		
		mGUIHandler.AddTextToList (_TeCoins);

		// A value other than 1 or 2 shows no best score and records no achievement score.
		if (BBGameManager._siGameState == 1) {
			mDataHandler.DisplayArcadeBestScore (mDataHandler._CurrentScore, _TeBestScore, _HighScoreText);
			AcheivementsManager.instance._iScore5000Arcade = (int)mDataHandler._CurrentScore;
		}
		else if (BBGameManager._siGameState == 2) {
			mDataHandler.DisplayTimeAttackBestScore (mDataHandler._CurrentScore, _TeBestScore, _HighScoreText);
			AcheivementsManager.instance._iScore5000TimeMode = (int)mDataHandler._CurrentScore;
		}

		// Achievements 1 through 10 are checked on every visit, after the scores above have been
		// stored.
		for (int iIndex = 1; iIndex <= 10; iIndex++) {
			AcheivementsManager.instance.AcheivementUnlocking(iIndex);
		}

		mISAddAlreadyShown = false;
	}

	/// <summary>
	/// Each pass waits mtime and sets the target to score/12000, capped at 1, so a score of 6000
	/// gives 0.5. It then moves the slider by at most Time.deltaTime*0.4 and starts another pass
	/// after 0.01 seconds. At 60 fps that is a step of about 0.0067, so filling the bar to 0.5
	/// takes roughly 75 passes.
	/// </summary>
	IEnumerator UpdateBonusSlider(float mtime)
	{
		yield return new WaitForSeconds(mtime);
		if (mDataHandler._CurrentScore <= 12000f) {
			mfslidervalue = mDataHandler._CurrentScore / 12000f;
		} else {
			mfslidervalue = 1f;
		}

		// A target above 0.0833, which means a score over about 1000, lifts the bar particles onto
		// layer 5.
		if (mfslidervalue > 0.0833f) {
			SetParticleLayer (5);
		}
		 
		
		if (mSliderActualValue < mfslidervalue)
		{
			mSliderActualValue = Mathf.MoveTowards (_BonusScoreSlider.value, mfslidervalue, Time.deltaTime * 0.4f);
			
			
			// Keeps the last step from going past the target.
			if (mSliderActualValue > mfslidervalue)
			{
				mSliderActualValue = mfslidervalue;
			}
			
			_BonusScoreSlider.value = mSliderActualValue;
			StartCoroutine("UpdateBonusSlider", 0.01f);
		}
		
		// The pass that reaches the target stops the coroutine by name and awards the bonus. With
		// a score of 0 the target is 0, so the first pass ends here at once.
		if(mSliderActualValue >= mfslidervalue)
		{
			StopCoroutine("UpdateBonusSlider");
			AddScoreBonusCoins();
		}
	}

    #endregion

    #region AddCoins Function
	
	private void AddCoins(Text mMovingcoinsText, Text mActualCoinsText, float mTargetTotalCoins)
	{
		// Skipped when the round awarded no coins, so no bonus animation or count-up plays in that
		// case. The amount shown comes from mTargetTotalCoins.
		if (_TeCoins && mfCoinsCollected > 0f)
		{
			_TeCoins.GetComponent<AnimationWithCurves_UI>().StopAnimating();
			mMovingcoinsText.text = mActualCoinsText.text;
			mMovingcoinsText.rectTransform.position = mActualCoinsText.rectTransform.position;
			
			// TextMoveing receives the moving text, the coin text as its destination, 12f, the
			// target total cast to int, the current _TotalCoins, the coin animation and 2.
			GUIHandler._sinstance.TextMoveing(
				mMovingcoinsText.rectTransform,
				_TeCoins.rectTransform,
				12f,
				(int)mTargetTotalCoins,
				DataHandler._instance._TotalCoins, 
				_TeCoins.GetComponent<AnimationWithCurves_UI>(),
				2 );
		}
	}
	
    #endregion

    #region AddBonusCoins

	/*
	 * AddScoreBonusCoins
	 * Description : Depending upon the Score fill bar function, add various number of coins.
	 * */

	int miBonusScoreCoins;
    /// <summary>
    /// The thresholds are fractions of 12000 points. Up to 0.0833 (about 1000) gives no bonus, up
    /// to 0.3333 (4000) gives 20 coins, up to 0.5833 (7000) gives 40, up to 0.8333 (10000) gives
    /// 80, and anything above gives 200. For example, a score of 6000 gives 0.5, which lands in the
    /// 40 tier and aims at _TotalCoins + 40. A value of exactly 0 matches no branch.
    /// </summary>
    void AddScoreBonusCoins()
    {
		if (_BonusScoreSlider.value > 0f && _BonusScoreSlider.value <= 0.0833f )
		{
			//No Animation to be played.
		}
		else if (_BonusScoreSlider.value > 0.0833f && _BonusScoreSlider.value <= 0.3333f )
		{
			// Each tier turns on its own animation and colours its score and coin labels yellow
			// before the moving text starts at that tier's label.
			_AwUI20Coins.enabled = true;
			_AwUI20Coins.Animate();
			miBonusScoreCoins = 20;
			_TeScoreBonus2.color = Color.yellow;
			_TeCoins1.color = Color.yellow;
			_TeMoveScoreBonus1.rectTransform.position = _TeScoreBonus2.rectTransform.position;
			AddCoins(_TeMoveScoreBonus1, _TeScoreBonus2, DataHandler._instance._TotalCoins + miBonusScoreCoins);
		}
		else if (_BonusScoreSlider.value > 0.3333f && _BonusScoreSlider.value <= 0.5833f )
        {
			_AwUI40Coins.enabled = true;
			_AwUI40Coins.Animate();
			miBonusScoreCoins = 40;
			_TeScoreBonus3.color = Color.yellow;
			_TeCoins2.color = Color.yellow;
			_TeMoveScoreBonus1.rectTransform.position = _TeScoreBonus3.rectTransform.position;
			AddCoins(_TeMoveScoreBonus1, _TeScoreBonus3, DataHandler._instance._TotalCoins + miBonusScoreCoins);
		}
		else if (_BonusScoreSlider.value > 0.5833f && _BonusScoreSlider.value <= 0.8333f )
		{
			_AwUI80Coins.enabled = true;
			_AwUI80Coins.Animate();
			_TeScoreBonus4.color = Color.yellow;
			_TeCoins3.color = Color.yellow;
			miBonusScoreCoins = 80;
			_TeMoveScoreBonus1.rectTransform.position = _TeScoreBonus4.rectTransform.position;
			AddCoins(_TeMoveScoreBonus1, _TeScoreBonus4, DataHandler._instance._TotalCoins + miBonusScoreCoins);
		}
		else if (_BonusScoreSlider.value > 0.8333f )
		{
			_AwUI200Coins.enabled = true;
			_AwUI200Coins.Animate();
			miBonusScoreCoins = 200;
			_TeScoreBonus5.color = Color.yellow;
			_TeCoins4.color = Color.yellow;
			_TeMoveScoreBonus1.rectTransform.position = _TeScoreBonus5.rectTransform.position;
			AddCoins(_TeMoveScoreBonus1, _TeScoreBonus5, DataHandler._instance._TotalCoins + miBonusScoreCoins);
		}
    }
	
    #endregion

    #region Counting Score

	private void SetParticleLayer( int pvalue)
	{
		_GoBarStarParticle.layer = pvalue;
		_GoBarParticle.layer = pvalue;
	}

    float mfslidervalue;
	float msliderInc;
	float mSliderActualValue;
    
	void AddScore()
    {
		// Both use counters drop by one before BallUsage and PlayerUsage run.
		PlayerHandler._sinstance._iPlayerUse--; 
		PlayerHandler._sinstance._iBallUse--;

		PlayerHandler._sinstance.BallUsage();
		PlayerHandler._sinstance.PlayerUsage();
		// Uses the same condition as AddCoins, so the coin animation is stopped only when the
		// round awarded coins.
		if (_TeCoins && mfCoinsCollected > 0f)
		{
			_TeCoins.GetComponent<AnimationWithCurves_UI>().StopAnimating();
		}
    }
	
    #endregion
	
    #region UI interactions

	public override void OnBackButtonPressed()
	{
        CrossPromotionBack();
	}

	private void CrossPromotionBack()
	{
		if(_IsButtonInteractable)
		{
			OnBack();
		}
	}

    private void StopAnimations()
    {
        _AWCHighScore.StopAnimating();
        _AWCMainMenu.StopAnimating();
        _AWCRetry.StopAnimating();
        _AWCShare.StopAnimating();
        _AwcLeaderBoard.StopAnimating();
    }
	
	private void OnBack()
    {
        StopAnimations();
		// Either way the screen goes to LoadingCanvas on the main screen manager before the main
		// menu event fires. Only the ad index differs.
		if (mISAddAlreadyShown) {
			ChangeScreen("Gameover", "LoadingCanvas",
							GUIHandler._sinstance._MainScreenManager, _ScreenManager, 0, true);
		} else {
			ChangeScreen("Gameover", "LoadingCanvas",
							GUIHandler._sinstance._MainScreenManager, _ScreenManager, 1, true);
		}
		BBGameManager.sInstance.OnGoToMainMenuEvent();
	}

	string mStrButtonName;
	
	public override void OnSelectedEvent(GUIItem pItem)
    {
		if(mbAnimating)
		{
			return;
		}

		SoundHandler.instance.PlayOneShotClip( ePlayClip.ButtonClick );
		// Reset on every accepted click, before the button is matched.
		mGUIHandler._isReachedTarget = false;

		// Stored so that SelectedButtonEvent, reached through CkButtonClick, can tell Retry from
		// MainMenu.
		mStrButtonName = pItem.name;

		switch (pItem.name)
        {
			case "Coin":
			{
				ChangeScreen("Gameover", "Coins",
				                    mGUIHandler._SubScreenManager, _ScreenManager,
				                    0, true);
				// Read by Start when this screen is rebuilt on return from the Coins page.
				GameModeHandler._instance._bCoinsPAgeFromGameover = false;
				mGUIHandler._StrPrevScreenname = "Gameover";
				GUIHandler._sinstance._iScreenState = 1;
			}
			break;
        
			case "Retry":
			{
				CkButtonClick();
			}
			break;
			
			case "MainMenu":
			{
				CkButtonClick();
			}
			break;
			
			case "Share":
			{
				// Shares the stored best score for the mode, not this round's score.
				if (BBGameManager._siGameState == 1) {
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShareScore,string.Empty + DataHandler._instance._BestScoreArcade);
				}
				else {
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ShareScore,string.Empty + DataHandler._instance._BestScoreTimeAttack);
				}

                StopAnimations();
			}
			break;
			
			case "LeaderBoard":
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score,string.Empty,ExternalCallBack);
			}
			break;
			
			case "Info":
			{
				_GoGameDetails.SetActive(true);
			}
			break;
			
			case "Details_Button":
			{
				_GoGameDetails.SetActive(false);
			}
			break;
        }
    }
	
	private void CkButtonClick()
	{
		SelectedButtonEvent();
	}
	
	private void SelectedButtonEvent()
	{
		switch(mStrButtonName)
		{
		case "MainMenu":
			{
				CrossPromotionMenu();
			}
			break;
			
		case "Retry":
			{
				CrossPromotionRetry();

				// The analytics event is sent after the screen change to the loading canvas has
				// been requested.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"GamePlay_OnGameStart_GameOverRetry");
			}
			break;
		}
	}

	private void CrossPromotionMenu()
	{
		OnBack();
	}
	
	private void CrossPromotionRetry()
	{
		StopAnimations();
		
		if(mISAddAlreadyShown)
		{
			ChangeScreen("Gameover", "LoadingCanvas",
			                    GUIHandler._sinstance._MainScreenManager, _ScreenManager, 0, true);
		}
		else
		{
			ChangeScreen("Gameover", "LoadingCanvas",
			                    GUIHandler._sinstance._MainScreenManager, _ScreenManager, 1, true);
		}
		// This is the only step that differs from OnBack, which fires OnGoToMainMenuEvent instead.
		BBGameManager.sInstance.OnGameRestartEvent();
	}
	
    #endregion

    #region ScreenManager Functions

	private void ChangeScreen(string mRemovingScreen, string mLoadingScreen,
	                                 ScreenManager mNextScreenmanager, ScreenManager mCurrentScreeMng,
	                                 int AdIndexToShow, bool misanimate = true)
    {
		// Every screen change from the game-over screen passes 3 as the last argument of
		// RemoveGUIItemManager.
		RemoveGUIItemManager (mRemovingScreen, mLoadingScreen, 
		                      mNextScreenmanager, mCurrentScreeMng,
		                      AdIndexToShow, misanimate, 3);
    }
	
    #endregion

	#region CallBack
	
	void ExternalCallBack(eEXTERNAL_REQ_TYPE reqType , string requestedId , string receivedStatus)
	{
		switch(reqType)
		{
		case eEXTERNAL_REQ_TYPE.Show_Score:
		{
			
		}
		break;
			
		case eEXTERNAL_REQ_TYPE.Show_Achievement:
		{
			
		}
		break;
			
		}
	}
	
	#endregion
}
