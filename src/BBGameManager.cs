/*
 * Declares the shared game enums and a scene-wide singleton component that starts a session,
 * switches between menu and play, and handles pause and resume. Start captures the basket pole
 * pose. Depending on the static _siGameState, it then either loads the main menu or applies
 * shadows and calls GameRestart, which picks Arcade or TimeAttack and loads levels. OnStartGame
 * spawns a ball through ActivateControl, which hands itself to the ball as a callback so the next
 * ball can be requested the same way. Static fields keep their values across scene loads, so
 * _siGameState decides what each Start does.
 */
using UnityEngine;

public enum GAME_STATE
{
    FREE = 0,
    INIT,
    MAIN,
    MESSAGE_BOX,
    SETTING
};
public enum GAME_LANGUAGE
{
    KORE
};
public enum CAMP
{
    BLUE,
    RED
};
public enum eGameState
{
    None,
    GamePlay,
    GameOver,
    LevelComplete,
    Revive,
    Pause,
    PauseRollback,
    Respwan
};
public enum eGameTypes
{
    Arcade,
    TimeAttack
};
public enum ePlayerState
{
    Tap,
    TapIdleTransit,
    Idle,
    Throw,
    ThrowIdle,
    Release,
    Happy,
    Sad
};

public class BBGameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton handle assigned in both the constructor and Awake; other scripts reach the manager
    /// through it.
    /// </summary>
    public static BBGameManager sInstance = null;
    /// <summary>
    /// Holds a raw GAME_STATE value: FREE sends Start to the main menu, and GameRestart reads 1 as
    /// Arcade and 2 as TimeAttack.
    /// </summary>
    public static int _siGameState = (int)GAME_STATE.FREE;
    public static float _sflGameSleepTime; //iPhone
    public eGameTypes _eGameTypes;
    public GameObject _Goball = null;
    public GameObject _GoBallFiring = null;
    /// <summary>
    /// Set to None in Start, to GamePlay on resume and to Pause when the app is backgrounded during
    /// play.
    /// </summary>
    public eGameState _eGameState;
    /// <summary>
    /// Pole local rotation captured in Start; PolerotaionsWhileLoadingLevel restores it together
    /// with _V3PolePosition.
    /// </summary>
    [HideInInspector]
    public Quaternion _QuPoleRotaion;

    public Vector3 _V3PolePosition;

    public GameObject _GoPlayer = null;

    // Code for updating ball and player
    public Material _MaBallTrialMaterial = null;

    //Player success fail
    public GameObject _GoPlayerSuccessFail = null;
    public Animation _PlayerSuccessFailAnim = null;

    //Tutorial Page
    public GameObject _TutorialPage = null;
    public GameObject _TutorialPageMac = null;

    //Access created CreatedBall
    public GameObject _GoCreatedBall = null;

    private ObjectCollection mScrObjCollection = null;
    private GameObject SplashObj = null;

    /// <summary>
    /// Velocity taken from the ball at pause and given back to the thrown ball on resume.
    /// </summary>
    private Vector3 mVelocityOnPause = Vector3.zero;
    private Rigidbody ball = null;

    private Animation manimation = null;

    //Ball Collider
    private GameObject mClothCollider = null;

    private float mvalue = 0;
    public GameObject mboardBlinkmesh = null;

    /// <summary>
    /// Read when the app returns from the background: when true, the automatic PauseButtonClicked
    /// call is skipped.
    /// </summary>
    public bool _IsPauseButtonsClicked = false;
    public bool _bMoveTowards = true;

    void Awake()
    {
        sInstance = this;
    }

    BBGameManager()
    {
        sInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        //Sleep  iPhone
        if (_sflGameSleepTime == 0)
        {
            // Keeps the device awake during play and keeps the previous timeout in the static
            // field; while a nonzero value is saved, a later Start skips this.
            _sflGameSleepTime = Screen.sleepTimeout;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        SoundHandler.instance.CheckMusicState();
        SoundHandler.instance.CheckSoundState();

        mScrObjCollection = ObjectCollection.instance;
        _eGameState = eGameState.None;

        // The pose is captured before any level loads so PolerotaionsWhileLoadingLevel can reset
        // the pole to it.
        _QuPoleRotaion = mScrObjCollection._TrMainBasketPole.transform.localRotation;
        _V3PolePosition = mScrObjCollection._TrMainBasketPole.transform.localPosition;

        // FREE removes the splash canvas if present and shows the main menu; any other state goes
        // straight into a game with the saved shadow setting.
        if (_siGameState == (int)GAME_STATE.FREE)
        {
            SplashObj = GameObject.Find("SplashCanvas");

            if (SplashObj != null)
            {
                DestroyImmediate(SplashObj);
            }
            GUIHandler._sinstance._MainScreenManager.LoadGUIItemManager("MainMenu_Android");
        }
        else
        {
            PlayerHandler._sinstance.SetBallMaterial();
            // A nonzero Shadows pref gives strength 0 (no shadows) and zero gives 0.5;
            // OnGoToMainMenuEvent applies the same rule.
            if (DataHandler._instance.SetShadow != 0)
            {
                SetShadow(0f);
            }
            else
            {
                SetShadow(0.5f);
            }
            GameRestart();
        }

        // Runs on both branches, after the menu or the game has been set up.
        PlayerHandler._sinstance.PlayerUsage();
        PlayerHandler._sinstance.BallUsage();
    }


    public void PlayedWithAllCharacters()
    {
        // Each key must read exactly 1, and PlayerPrefs returns 0 for a missing key, so any
        // character never marked keeps achievement 8 locked.
        if (PlayerPrefs.GetInt("Player_0") == 1 && PlayerPrefs.GetInt("Player_1") == 1 && PlayerPrefs.GetInt("Player_2") == 1 && PlayerPrefs.GetInt("Player_3") == 1)
        {
            AcheivementsManager.instance.AcheivementUnlocking(8);
        }
        // Same check over the five keys Ball_0 to Ball_4, unlocking achievement 7.
        if (PlayerPrefs.GetInt("Ball_0") == 1 && PlayerPrefs.GetInt("Ball_1") == 1 && PlayerPrefs.GetInt("Ball_2") == 1 && PlayerPrefs.GetInt("Ball_3") == 1 && PlayerPrefs.GetInt("Ball_4") == 1)
        {
            AcheivementsManager.instance.AcheivementUnlocking(7);
        }
    }

    public void GameRestart()
    {
        SoundHandler.instance.PlayBackGroundMusic(ePlayBackground.Gameplay);
        SoundHandler.instance.CheckSoundState();
        // 1 picks Arcade and 2 TimeAttack; both stop the camera, swap the main menu GUI for
        // Gameplay and load levels, but only Arcade calls ReturnControl. Any other value only
        // restarts the music and sound state.
        switch (_siGameState)
        {
            case 1:
                CameraMovement._instance.StopMovingCam();
                _eGameTypes = eGameTypes.Arcade;
                GUIHandler._sinstance._MainScreenManager.RemoveGUIItemManager("MainMenu_Android");
                GUIHandler._sinstance._MainScreenManager.LoadGUIItemManager("Gameplay");
                BBFlickItemHandler._sinstance.ReturnControl();

                //Load objects in arc
                LevelHandler._instance.LoadLevels();
                break;
            case 2:
                CameraMovement._instance.StopMovingCam();
                _eGameTypes = eGameTypes.TimeAttack;
                GUIHandler._sinstance._MainScreenManager.RemoveGUIItemManager("MainMenu_Android");
                GUIHandler._sinstance._MainScreenManager.LoadGUIItemManager("Gameplay");

                //Load objects in arc
                LevelHandler._instance.LoadLevels();
                break;
        }
    }


    public void PolerotaionsWhileLoadingLevel()
    {
        // Puts the pole back to the pose captured in Start, undoing any change made to it since.
        ObjectCollection.instance._TrMainBasketPole.transform.localRotation = _QuPoleRotaion;
        ObjectCollection.instance._TrMainBasketPole.transform.localPosition = _V3PolePosition;
    }

    /// <summary>
    /// This is to state call for Start game.
    /// </summary>
    public void OnStartGame()
    {
        // Starts play by spawning a fresh ball in the Tap state.
        ActivateControl(ePlayerState.Tap);
    }

    /// <summary>
    /// This is to state call for OnLevelComplete.
    /// </summary>
    public void OnLevelComplete()
    {
        mScrObjCollection._ScrSideControllHandler.OnLevelComplete();
    }

    /// <summary>
    /// This is to state call for on Game Restart.
    /// </summary>
    public void OnGameRestartEvent()
    {
        // Time scale goes back to 1 so the restarted game does not inherit a changed scale, then
        // the loaded level object is destroyed.
        Time.timeScale = 1.0f;
        Destroy(LevelHandler._instance._GoLevelLoaded);
        GUIHandler._sinstance._bApplicationLoaded = true;
    }

    /// <summary>
    /// This is to state call for OnGoToMainMenu.
    /// </summary>
    public void OnGoToMainMenuEvent()
    {
        // Back to FREE so the next Start shows the main menu instead of restarting a mode.
        _siGameState = (int)GAME_STATE.FREE;
        GUIHandler._sinstance._bApplicationLoaded = true;
        Time.timeScale = 1.0f;
        Destroy(LevelHandler._instance._GoLevelLoaded);
        if (DataHandler._instance.SetShadow != 0)
        {
            SetShadow(0f);
        }
        else
        {
            SetShadow(0.5f);
        }
    }

    /// <summary>
    /// This is to state call for on Pause.
    /// </summary>
    public void OnPauesEvent()
    {
        // The ball's velocity is saved and its body made kinematic so physics stops moving it;
        // OnResumeEvent restores both.
        ball = BBFlickItemHandler._sinstance._RbBasketBall;
        mVelocityOnPause = ball.velocity;
        ball.isKinematic = true;

        PausePlayerAnimation();

        GamePlayScript._sInstance.OnDisableUIInteractions();
    }

    /// <summary>
    /// This is to state call for OnResume.
    /// </summary>
    public void OnResumeEvent()
    {
        ResumePlayerAnimation();
        _eGameState = eGameState.GamePlay;
        // Only a ball still tracked by BBSideControlHandler gets its physics and saved velocity
        // back; with none, only animation and UI resume.
        if (BBSideControlHandler.sinstance._GoThrowedBall != null)
        {
            BBSideControlHandler.sinstance._GoThrowedBall.GetComponent<Rigidbody>().isKinematic = false;
            BBSideControlHandler.sinstance._GoThrowedBall.GetComponent<Rigidbody>().velocity = mVelocityOnPause;
        }
        GamePlayScript._sInstance.OnEnableUIInteractions();
    }

    /// <summary>
    /// Animation On Pause.
    /// </summary>
    void PausePlayerAnimation()
    {
        // Speed 0 on every state holds each clip at its current time; ResumePlayerAnimation sets
        // every speed to 1, not back to any earlier speed.
        manimation = _GoPlayer.GetComponent<Animation>();
        foreach (AnimationState state in manimation)
        {
            state.speed = 0; // Stops playback, retains it's position
        }
    }

    /// <summary>
    /// Animation On Resume.
    /// </summary>
    void ResumePlayerAnimation()
    {
        manimation = _GoPlayer.GetComponent<Animation>();
        foreach (AnimationState state in manimation)
        {
            state.speed = 1;
        }
    }

    private void ActivateControl(ePlayerState pePlayerState = ePlayerState.Tap)
    {
        //Load controller
        if ((_GoCreatedBall != null) && (_GoCreatedBall.name == "BasketBall"))
        {
            Destroy(_GoCreatedBall, 1.0f);
        }

        _GoCreatedBall = Instantiate(_Goball);
        _GoCreatedBall.name = "BasketBall";

        //Re parenting the ball collider
        SetClothColliderToBall(_GoCreatedBall);
        // The ball is parked at (100,100,100) before ActivateUserControl receives its transform
        // and the controller's forward direction.
        _GoCreatedBall.transform.position = Vector3.one * 100;
        // ActivateControl passes itself as the callback, so the ball handler can spawn the next
        // ball through this same method.
        _GoCreatedBall.GetComponent<BBFlickItemHandler>().Initialize(ActivateControl);
        ObjectCollection.instance._ScrSideControllHandler.ActivateUserControl(_GoCreatedBall.transform, ObjectCollection.instance._TrController.forward, pePlayerState);
    }

    /// <summary>
    /// Sets the cloth collider to ball.
    /// </summary>
    /// <param name="mgameobject">Mgameobject.</param>
    public void SetClothColliderToBall(GameObject mgameobject)
    {
        // Skipped in level edit mode. Otherwise the collider is detached first, then parented to
        // the ball and moved onto its position so it follows the ball.
        if (!LevelEditor.sinstance._bisLevelEditMode)
        {
            mClothCollider = ObjectCollection.instance._GoClothCollider;
            mClothCollider.transform.parent = null;
            mClothCollider.transform.parent = mgameobject.transform;
            mClothCollider.transform.position = mgameobject.transform.position;
        }
    }

    public void ReParentingClothCollider()
    {
        // Detaches the collider; does nothing until SetClothColliderToBall has stored one.
        if (mClothCollider != null)
            mClothCollider.transform.parent = null;
    }

    // Set the Shadow value to Light
    public void SetShadow(float mShadowValue)
    {
        // Applies the same strength to every light in DataHandler's list; Unity reads 0 as no
        // shadow and 1 as full strength.
        for (int i = 0; i < DataHandler._instance._GoDirectionalLight.Count; i++)
        {
            DataHandler._instance._GoDirectionalLight[i].shadowStrength = mShadowValue;
        }
    }

    // Enable or disable the backboard
    public void BoardBlinking(bool mbIsTrue)
    {
        if (mbIsTrue)
        {
            mboardBlinkmesh.SetActive(true);
        }
        else
        {
            mboardBlinkmesh.SetActive(false);
        }

    }

    /// <summary>
    /// Advances one step per call. Once localPosition matches the target on all three axes within
    /// Mathf.Approximately, the object is deactivated and not moved. Otherwise it steps toward the
    /// target by Time.deltaTime * pfSpeed without overshooting: speed 5 at 0.02 s moves 0.1 units.
    /// </summary>
    public void MoveTowardsMethod(bool mbool, Transform ptransform, Vector3 pV3Start, Vector3 pV3Target, float pfSpeed)
    {
        if (ptransform == null)
        {
            return;
        }
        if (Mathf.Approximately(ptransform.localPosition.x, pV3Target.x))
        {
            if (Mathf.Approximately(ptransform.localPosition.y, pV3Target.y))
            {
                if (Mathf.Approximately(ptransform.localPosition.z, pV3Target.z))
                {
                    ptransform.gameObject.SetActive(false);
                    ptransform = null;
                }
            }
        }

        if (ptransform != null)
        {
            ptransform.localPosition = Vector3.MoveTowards(ptransform.localPosition, pV3Target, Time.deltaTime * pfSpeed);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Backgrounding the app during play sets background full ads to Deactivate and the state
        // to Pause.
        if (pauseStatus) //Pause happens
        {
            if (_eGameState == eGameState.GamePlay)
            {
                ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
                _eGameState = eGameState.Pause;

            }
        }
        else //On resume
        {
            // On return, a game still in Pause that was not paused by its buttons gets
            // PauseButtonClicked, so the app switch goes through the same path as the pause
            // button.
            if (_eGameState == eGameState.Pause && !_IsPauseButtonsClicked)
            {
                GamePlayScript._sInstance.PauseButtonClicked();
            }
        }
    }
}
