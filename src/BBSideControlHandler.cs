/*
 * Drives a side-view basketball throw: a state machine plays the player's animations while mouse
 * or single-touch drags aim a velocity, a row of dots previews the resulting gravity arc, and on
 * release the ball's rigidbody is launched with that velocity. ActivateUserControl must run first;
 * it fixes the launch point, forward direction and tilt axis, enables the component so Update
 * runs, and seeds the base velocity through InitialBallVelocity. Each drag frame,
 * CheckForRestrictions rebuilds _V3CurrentVelocity from the drag angle and length plus
 * _V3PrevVelocity and redraws the dots through SetDots. When the Throw animation ends, Update
 * hands the velocity to FlickObject; game over disables the component again.
 */
using UnityEngine;
using System.Collections.Generic;


public class BBSideControlHandler : MonoBehaviour
{
	public static BBSideControlHandler sinstance = null;
	/// <summary>
	/// Preview dots for the current aim, placed by SetDots; this list and mTrPrevsArrTrDotList must
	/// be the same length, because each loop that walks one of them indexes the other with the same
	/// index.
	/// </summary>
	[SerializeField]
	private List<Transform> mListtransdots;
	[SerializeField]
	private Transform[] mTrPrevsArrTrDotList;
	[SerializeField]
	private Renderer mRendIdleAnimBall;
	[SerializeField]
	private Renderer mRendAnimThrowBall;

	/// <summary>
	/// Ball offset in the player's local space, used as the launch point; ActivateUserControl
	/// forces its x to 0.
	/// </summary>
	[SerializeField]
	private Vector3 mV3DefaultBallLocalPos;
	/// <summary>
	/// mfMinVelocityMag and mfMaxVelocityMag bound the drag-derived speed in Update.
	/// </summary>
	[SerializeField]
	private float mfMaxVelocityMag;
	[SerializeField]
	private float mfMinVelocityMag;

	public Animation _AnimPlayer;
	public Vector3 _V3CurrentVelocity;
	/// <summary>
	/// Base velocity that every drag adds to; InitialBallVelocity sets it, and ResetVelocity clears
	/// it before rebuilding it.
	/// </summary>
	public Vector3 _V3PrevVelocity;
	public Transform _Ground;
	public GameObject _GOBaSketBall;

	Transform mTrFlickObject;

	Camera mCamSideCamera;

	ePlayerState mePlayerState;

	Vector3 mv3StartPos;  
	Vector3 mV3FlickFwdDir;
	/// <summary>
	/// Horizontal axis perpendicular to the forward direction; rotating the forward direction about
	/// it tilts the shot up or down.
	/// </summary>
	Vector3 mv3Normal;

	Vector3 mV3StartPointOnScreen;
	Vector3 mV3EndPointOnScreen;
	Vector3 mV3StartPointScr2World;
	Vector3 mV3EndPointScr2World;
	Vector3 mV3tDistance;
	Vector3 mv3BallPosOnScreen;
	Vector3 mV3TowardGoal;	
	/// <summary>
	/// Stays zero until a release, and only a non-zero value lets TransparentPreviousPath copy the
	/// dots.
	/// </summary>
	Vector3 mV3TransparentDots;

	float mfCurrentVelocityMag;
	float mfProjectileAngle;
	float mfTimeInterval;

	int miIdleAnimCount;

	AnimationState manimationstate;
	public bool _isbonusGained = false;

	/// <summary>
	/// True only between a press accepted in Update and the release or state reset that clears it.
	/// </summary>
	public bool _IsbuttonDown;
	public bool _IsInputOnPauseButton;

	#region Private Methods

	BBSideControlHandler()
	{
		sinstance = this;
	}

	void Awake()
	{
		Input.multiTouchEnabled = false;

		// Kept off so that Update does nothing until ActivateUserControl enables it.
		enabled = false;

		mV3StartPointOnScreen = Vector3.zero;
		mV3EndPointOnScreen = mV3StartPointOnScreen;
		mV3StartPointScr2World = mV3StartPointOnScreen;
		mV3EndPointScr2World = mV3StartPointOnScreen;

		mfCurrentVelocityMag = mfMinVelocityMag;
		mfProjectileAngle = -90f;

		mCamSideCamera = ObjectCollection.instance._TrUserCamera.GetComponent<Camera>();
		// mv3StartPos has not been set yet, so this projects its default value; FlickObject
		// repeats these two steps once the real launch point exists.
		mV3StartPointOnScreen = mCamSideCamera.WorldToScreenPoint(mv3StartPos);
		mV3StartPointScr2World = mCamSideCamera.ScreenPointToRay(mV3StartPointOnScreen).GetPoint(2f);

		// ResetDots also sets the angle to 0 and clears the world points, so it overrides the -90
		// and the ray point set above.
		ResetDots();
		
	}

	public void ActivateUserControl(Transform pFlickObject, Vector3 pFwdDir, ePlayerState pePlayerState = ePlayerState.Tap)
	{
		mTrFlickObject = pFlickObject;
		SetPlayerState(ePlayerState.Tap);

		mV3DefaultBallLocalPos.x = 0;
		// World launch point on the player, reused by SetDots for every preview.
		mv3StartPos = _AnimPlayer.transform.TransformPoint(mV3DefaultBallLocalPos);
		if(mCamSideCamera == null)
		{
			mCamSideCamera = ObjectCollection.instance._TrUserCamera.GetComponent<Camera>();
		}
		// Screen position of the launch point; Update compares it with the goal's screen x to pick
		// the throwing side.
		mv3BallPosOnScreen = mCamSideCamera.WorldToScreenPoint(mv3StartPos);

		mV3FlickFwdDir = pFwdDir.normalized;
		mv3Normal = Quaternion.AngleAxis(90, Vector3.up) * mV3FlickFwdDir; //To Rotate Towards In any Right side axis of destination

		enabled = true;
		miIdleAnimCount = 0;

		_V3CurrentVelocity = Vector3.zero;

		InitialBallVelocity ();
	}

	public void OnMissShot()
	{
		SetPlayerState (ePlayerState.Sad);
	}
	
	public void OnLevelComplete()
	{
		SetPlayerState (ePlayerState.Happy);
	}

	public void SetPlayerState(ePlayerState pePlayerState)
	{
		mePlayerState = pePlayerState;

		switch (pePlayerState)
		{
		case ePlayerState.Tap:
			_IsbuttonDown = false;
			_AnimPlayer.Play("Tap");
			_GOBaSketBall.SetActive(true);
			ParticleHandler._instance.EnablePlayerAnimBallParticle();
			break;

		case ePlayerState.TapIdleTransit:
			this.Invoke("Delay",0.03f);
			_AnimPlayer.Play ("TapIdleTransit");
			break;
		
		case ePlayerState.Idle:
			_AnimPlayer.Play ("Idle");
			break;

		case ePlayerState.Throw:
			foreach (AnimationState state in _AnimPlayer)
			{
				state.speed = 1f;
			}

			_AnimPlayer.Play ("Throw");
			break;

		case ePlayerState.ThrowIdle:

			// ThrowIdle slows every clip to 0.05 speed, a near-frozen hold while aiming; Throw and
			// input cancellation restore a speed of 1.
			foreach (AnimationState state in _AnimPlayer)
			{
				state.speed = 0.05f;
			}
			_AnimPlayer.Play ("ThrowIdle");
			break;

		case ePlayerState.Release:
			_GOBaSketBall.SetActive(false);
			_AnimPlayer.Play ("Release");
			break;

		case ePlayerState.Happy:
			ObjectCollection.instance._PLayerSuccessAnimation.Play("Success_1");
			_AnimPlayer.Play ("Idle");
			// Only this state sets the bonus flag, so only a success makes StopPlayerSuccessFial
			// open the bonus popup.
			_isbonusGained = true;
			this.Invoke("StopPlayerSuccessFial",1.9f);
			break;

		case ePlayerState.Sad:
			ObjectCollection.instance._PLayerSuccessAnimation.Play("Failure");

			_AnimPlayer.Play ("Idle");
			this.Invoke("StopPlayerSuccessFial",1.6f);
			
			
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Runs after the success or failure clip through Invoke and returns the player to Tap, passing
	/// Revive on when it is the current game state and GamePlay otherwise.
	/// </summary>
	void StopPlayerSuccessFial()
	{
		_IsbuttonDown = false;
		if(BBGameManager.sInstance._eGameState != eGameState.Revive)
		{
			PlayerHandler._sinstance.StartSuccessSadAnimation(false,ePlayerState.Tap,eGameState.GamePlay);
		}
		else
		{
			PlayerHandler._sinstance.StartSuccessSadAnimation(false,ePlayerState.Tap,BBGameManager.sInstance._eGameState);
		}
		if(_isbonusGained)
		{
			GUIHandler._sinstance._PopupScreenManager.LoadGUIItemManager ("Bonus_Popup");
			_isbonusGained = false;
		}
	}

	void Delay()
	{

	}

	/// <summary>
	/// Walks from the last dot backward, hiding the first pivalue dots it meets in both lists and
	/// showing the rest; with 10 dots and a pivalue of 3, dots 7 to 9 are hidden and 0 to 6 shown.
	/// </summary>
	public void ShowSpheresInPath(int pivalue)
	{
		for(int i=mListtransdots.Count-1;i>=0;i--)
		{
			if(pivalue > 0)
			{
				mListtransdots[i].gameObject.SetActive(false);
				mTrPrevsArrTrDotList[i].gameObject.SetActive(false);
				pivalue--;
			}
			else
			{
				mListtransdots[i].gameObject.SetActive(true);
				mTrPrevsArrTrDotList[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the preview by moving the dots far off-screen rather than deactivating them, and
	/// zeroes the velocity and the ghost marker.
	/// </summary>
	public void ResetDots()
	{

		TransparentPreviousPath (false);
		mV3StartPointScr2World = Vector3.zero;
		mV3EndPointScr2World = Vector3.zero;
		mfProjectileAngle = 0;
		_V3CurrentVelocity = mV3TransparentDots = Vector3.zero;
		for(int i = 0; i < mListtransdots.Count; i++)
		{
			mListtransdots[i].position = Vector3.one * -100f;
		}
	}
	/// <summary>
	/// true copies the current preview into the ghost dots, but only after a release has made
	/// mV3TransparentDots non-zero; false parks the ghost dots out of view.
	/// </summary>
	public void TransparentPreviousPath(bool pbvalue)
	{
		if(pbvalue)
		{
			if(mV3TransparentDots != Vector3.zero)
			{
				for(int i = 0; i < mTrPrevsArrTrDotList.Length; i++)
				{
					mTrPrevsArrTrDotList[i].transform.position = mListtransdots[i].position;
				}
			}
		}
		else
		{
			for(int i = 0; i < mTrPrevsArrTrDotList.Length; i++)
			{
				mTrPrevsArrTrDotList[i].transform.position = Vector3.one * -1000;
			}
		}
	}
	

	void SetDots()
	{
		for(int i = 0; i < mListtransdots.Count; i++)
		{
			// The time step grows with speed, so faster shots spread the dots further along the
			// arc; dot 0 always sits at the launch point.
			mfTimeInterval = i *( 0.015f * _V3CurrentVelocity.magnitude );
			// Projectile position v t + ½ g t²: at speed 10, dot 2 uses t = 0.3 and, with a
			// gravity of 9.81, drops 0.5 × 9.81 × 0.09 ≈ 0.44 below the straight line.
			mV3tDistance = _V3CurrentVelocity * mfTimeInterval + 0.5f * Physics.gravity * mfTimeInterval * mfTimeInterval;
			mListtransdots[i].position = mv3StartPos + mV3tDistance;
		}
	}
	public void SetDotsState(bool pbool)
	{

		for(int i = 0; i < mListtransdots.Count; i++)
		{
			mListtransdots[i].gameObject.SetActive(pbool);
		}
	}
	public void InitialBallVelocity()
	{
		// The 9° tilt is scaled by 1/1000 along with the rest, so y ends near 5 and x and z at 2.5
		// times the forward components; a forward of (1,0,0) gives about (2.47, 5, 0).
		_V3CurrentVelocity = Quaternion.AngleAxis(9, mv3Normal) * mV3FlickFwdDir * 1f/1000f;
		_V3CurrentVelocity.x *= 2500f;
		_V3CurrentVelocity.y += 5f;
		_V3CurrentVelocity.z *= 2500f;
		// Baseline x speed that CheckForRestrictions compares against.
		mInitialXVelocity = _V3CurrentVelocity.x;
		
		SetDots ();
		
		_V3PrevVelocity = _V3CurrentVelocity;

	}
	void Update()
	{
		// Game over clears the preview and disables the component, so Update stops until
		// ActivateUserControl runs again.
		if (BBGameManager.sInstance._eGameState == eGameState.GameOver)
		{			
			ResetDots();
			enabled = false;
			return;
		}

		switch(mePlayerState)
		{
		case ePlayerState.Tap:
			GameModeHandler._instance._BInputCancelation = false;
			_IsbuttonDown = false;
			// Opens the input block below; the Throw state closes it again.
			mbIsPlayerTapping = true;
			if(!_AnimPlayer.isPlaying)
			{
					// Counts finished Tap clips; the fifth replays Tap, and any other moves on to
					// TapIdleTransit.
					miIdleAnimCount++;
				if(miIdleAnimCount == 5)
				{
					SetPlayerState (ePlayerState.Tap);
				}
				else
				{
					SetPlayerState (ePlayerState.TapIdleTransit);
				}
			}				
			break;

		case ePlayerState.TapIdleTransit:

			if(BBGameManager.sInstance._eGameState == eGameState.Pause)
			{
				SetPlayerState (ePlayerState.Tap);
			}
			if(!_AnimPlayer.isPlaying)
			{
				SetPlayerState (ePlayerState.ThrowIdle);

			}
			break;

		case ePlayerState.Idle:
			if(!_AnimPlayer.isPlaying)
			{
				SetPlayerState (ePlayerState.TapIdleTransit);
			}

			break;

		case ePlayerState.ThrowIdle:
			foreach (AnimationState state in _AnimPlayer)
			{
				// Reapplied every frame, so any speed change made elsewhere is undone while in
				// ThrowIdle.
				if(state.speed != 0.05f)
				{
					state.speed = 0.05f;
				}
			}
			break;
		
		case ePlayerState.Throw:

			foreach (AnimationState state in _AnimPlayer)
			{
				if(state.speed != 1f)
				{
					state.speed = 1f;
				}
			}

			mbIsPlayerTapping = false;
			// Waits for the Throw clip to end; returning here also skips the input block for this
			// frame.
			if(_AnimPlayer.isPlaying)
				return;
			GameModeHandler._instance.FireBallThrowSound ();


			GameModeHandler._instance._bIsPerfectGoal = true;

			SetPlayerState (ePlayerState.Release);

			// Places the ball at the same local offset that gave the preview's launch point.
			mTrFlickObject.position = _AnimPlayer.transform.TransformPoint (mV3DefaultBallLocalPos);

			FlickObject (mTrFlickObject, _V3CurrentVelocity);
			
			break;
		
		case ePlayerState.Happy:
			break;

		case ePlayerState.Sad:
			break;

		default:
			break;
		}
		
		if (!GameModeHandler._instance._BInputCancelation && BBGameManager.sInstance._eGameState == eGameState.GamePlay && mbIsPlayerTapping && !GameModeHandler._instance.IsInPause)
		{
			// A press counts only when no drag is in progress; a press flagged as landing on the
			// pause button is consumed instead.
			if (Input.GetMouseButtonDown(0) && !_IsbuttonDown)
			{
				if(_IsInputOnPauseButton)
				{
					_IsInputOnPauseButton = false;
					return;
				}

				if(BBGameManager.sInstance._eGameState == eGameState.Pause)
				{
					return;
				}
				_IsbuttonDown = true;
				mV3StartPointOnScreen = Input.mousePosition;
				// Screen points become world points 2 units along the camera ray, so drag lengths
				// are measured at that depth.
				mV3StartPointScr2World = mCamSideCamera.ScreenPointToRay(mV3StartPointOnScreen).GetPoint(2f);
				SetPlayerState(ePlayerState.TapIdleTransit);
			}
			// A held mouse button or a moving first touch updates the aim, but only once a press
			// has set _IsbuttonDown.
			if (Input.GetMouseButton(0)  || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if (_IsbuttonDown)
				{
					mV3EndPointOnScreen = Input.mousePosition;
					mV3EndPointScr2World = mCamSideCamera.ScreenPointToRay(mV3EndPointOnScreen).GetPoint(2f);
					// Speed grows with the squared world drag length: a 0.3-unit drag adds 0.09 ×
					// 10 = 0.9 to the minimum before clamping.
					mfCurrentVelocityMag = mfMinVelocityMag + (mV3EndPointScr2World - mV3StartPointScr2World).sqrMagnitude * 10;
					mfCurrentVelocityMag = Mathf.Clamp(mfCurrentVelocityMag, mfMinVelocityMag, mfMaxVelocityMag);
					// The goal counts as screen-right when the launch point is left of it on
					// screen, and as screen-left otherwise.
					mbIsplayerPlacedRight = mv3BallPosOnScreen.x < mCamSideCamera.WorldToScreenPoint(ObjectCollection.instance._GoGoalObject.transform.position).x ? true : false;
					mV3TowardGoal = mbIsplayerPlacedRight ? mV3Right : mV3Left;
					// Vector3.Angle is unsigned, from 0 to 180.
					mfProjectileAngle = Vector3.Angle(mV3TowardGoal, mV3EndPointOnScreen - mV3StartPointOnScreen);
					Vector3 cross = Vector3.Cross(mV3TowardGoal, (mV3EndPointOnScreen - mV3StartPointOnScreen));

					// The cross product's z is the drag's y times the goal direction's x, so on
					// either side this leaves the angle positive for a downward drag and negative
					// for an upward one.
					if (cross.z < 0)
					{
						if(!mbIsplayerPlacedRight)
							mfProjectileAngle = -mfProjectileAngle;
					}
					else
					{
						if(mbIsplayerPlacedRight)
							mfProjectileAngle = -mfProjectileAngle;
					}


					CheckForRestrictions();
				}
					
			}
			GameModeHandler._instance.InputCancelation();
			if (Input.GetMouseButtonUp(0) && _IsbuttonDown)
			{
				GameModeHandler._instance._bIsReleased = true;
				// Non-zero marker that lets TransparentPreviousPath keep this shot's dots as the
				// ghost path.
				mV3TransparentDots = _V3CurrentVelocity + 0.01f * Physics.gravity;
				SetPlayerState(ePlayerState.Throw);
				TransparentPreviousPath(true);
			}
		}		
		else if (GameModeHandler._instance._BInputCancelation)
		{
			// While input is cancelled, the aim resets every frame, and each screen edge within 40
			// pixels of the pointer lights its cancel image.
			SetPlayerState(ePlayerState.Tap);
			InitialBallVelocity ();

			if (Input.mousePosition.y <= 40)
			{
				GamePlayScript._sInstance._ImgCancelDown.enabled = true;
			}
			if (Input.mousePosition.y >= Screen.height-40)
			{
				GamePlayScript._sInstance._ImgCancelTop.enabled = true;
			}
			if (Input.mousePosition.x <= 40)
			{
				GamePlayScript._sInstance._ImgCancelRight.enabled = true;
			}
			if (Input.mousePosition.x >= Screen.width-40)
			{
				GamePlayScript._sInstance._ImgCancelLeft.enabled = true;
			}
			// Undoes the 0.05 ThrowIdle slowdown.
			foreach (AnimationState state in _AnimPlayer)
			{
				if(state.speed != 1f)
				{
					state.speed = 1f;
				}
			}
		}
	}

	public void ResetVelocity()
	{
		// Clears the base velocity too, then rebuilds both from the forward direction.
		_V3CurrentVelocity = _V3PrevVelocity = Vector3.zero;
		InitialBallVelocity ();
	}

	public void RestartInput()
	{
		// Dropping the press while paused makes the next press start a new drag.
		if(BBGameManager.sInstance._eGameState == eGameState.Pause)
		{
			_IsbuttonDown = false;
		}
	}
	#endregion
	#region Coustom Methods
	float mInitialXVelocity;
	/// <summary>
	/// Velocity is the forward direction tilted by mfProjectileAngle about mv3Normal, scaled by
	/// mfCurrentVelocityMag, plus _V3PrevVelocity.
	/// </summary>
	void CheckForRestrictions()
	{
		mv3DeltaTouch = mV3EndPointOnScreen - mV3StartPointOnScreen;
		if(mbIsplayerPlacedRight)
		{
		// Once the x speed reaches the baseline and the drag heads away from the goal
		// horizontally, x is held at its current value and the start x moves to the pointer, so
		// further horizontal drag is measured from here.
		if(_V3CurrentVelocity.x >= mInitialXVelocity && mv3DeltaTouch.x < 0)
			{
			mCurrentVelocity = _V3CurrentVelocity.x;
			mV3CalculatedVelocity = Quaternion.AngleAxis(mfProjectileAngle, mv3Normal) * mV3FlickFwdDir * mfCurrentVelocityMag;
			mV3CalculatedVelocity += _V3PrevVelocity;
			mV3CalculatedVelocity.x = mCurrentVelocity;
			_V3CurrentVelocity = mV3CalculatedVelocity;

			SetStartPos(1);
			SetDots();
			return;
			}
		}
		else
		{
			// The same rule, mirrored for a goal on screen-left.
			if(_V3CurrentVelocity.x >= mInitialXVelocity && mv3DeltaTouch.x > 0)
			{
			mCurrentVelocity = _V3CurrentVelocity.x;
			mV3CalculatedVelocity = Quaternion.AngleAxis(mfProjectileAngle, mv3Normal) * mV3FlickFwdDir * mfCurrentVelocityMag;
			mV3CalculatedVelocity += _V3PrevVelocity;
			mV3CalculatedVelocity.x = mCurrentVelocity;
			_V3CurrentVelocity = mV3CalculatedVelocity;

			SetStartPos(1);
			SetDots();
			return;
			}
		}
		mV3CalculatedVelocity = Quaternion.AngleAxis(mfProjectileAngle, mv3Normal) * mV3FlickFwdDir * mfCurrentVelocityMag;
		mV3CalculatedVelocity += _V3PrevVelocity;
		_V3CurrentVelocity = mV3CalculatedVelocity;
		SetDots();
	}
	/// <summary>
	/// 1 rebases the start x and 2 the start y, while any other value changes neither; the world
	/// start point is recomputed every time.
	/// </summary>
	void SetStartPos(int Axisindex)
	{
		if(Axisindex == 1)
		{
			mV3StartPointOnScreen.x = Input.mousePosition.x;
		}
		else if(Axisindex == 2)
		{
			mV3StartPointOnScreen.y = Input.mousePosition.y;
		}
		mV3StartPointScr2World = mCamSideCamera.ScreenPointToRay(mV3StartPointOnScreen).GetPoint(2f);
	}

	private void FlickObject(Transform pObj, Vector3 pVelocity)
	{
		// Resets the drag state as Awake does, but now projects the real launch point.
		mV3StartPointOnScreen = Vector3.zero;
		mV3EndPointOnScreen = mV3StartPointOnScreen;
		mV3StartPointScr2World = mV3StartPointOnScreen;
		mV3EndPointScr2World = mV3StartPointOnScreen;
		mfCurrentVelocityMag = mfMinVelocityMag;
		mfProjectileAngle = -90f;
		
		mV3StartPointOnScreen = mCamSideCamera.WorldToScreenPoint(mv3StartPos);
		mV3StartPointScr2World = mCamSideCamera.ScreenPointToRay(mV3StartPointOnScreen).GetPoint(2f);
		
		pObj.name = "FlickedObject";
		_GoThrowedBall = pObj.gameObject;
		pObj.gameObject.SetActive(true);
		
		// Physics uses the rigidbody held by BBFlickItemHandler rather than one taken from pObj.
		mBallRigidbody = BBFlickItemHandler._sinstance._RbBasketBall;
		pObj.GetComponent<Collider>().enabled = true;
		
		mBallRigidbody.isKinematic = false;
		mBallRigidbody.useGravity = true;
		mBallRigidbody.velocity = pVelocity;		
		// Spin of 3 rad/s about the ball's right axis.
		mBallRigidbody.angularVelocity = 3f * pObj.right;
		BBFlickItemHandler._sinstance.SetTrailRender(true);

	}
	bool mbIsplayerPlacedRight = true;
	bool mbIsPlayerTapping = false;

	float mCurrentVelocity = 0;
	#endregion
	Vector3 mV3mouseDragPosition = Vector3.zero;
	Vector3 mttmp;
	Vector3 mV3mouseDownPosition = Vector3.zero;
	Vector3 mv3DeltaTouch = new Vector3(0, 0, 0);
	Vector3 mV3CalculatedVelocity = new Vector3(0, 0, 0);
	Vector3 mV3Right = Vector3.right;
	Vector3 mV3Left = Vector3.left;
	
	public GameObject _GoThrowedBall;
	
	Rigidbody mBallRigidbody;
}
