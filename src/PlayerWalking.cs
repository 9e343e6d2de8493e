/*
 * Plays the intro walk. The player moves toward the end point at _fSpeed, and once it gets within
 * 1.5 units of the end's z it sets the level-load flag, which starts moving the camera toward its
 * level pose. When the player arrives exactly, SetFirstLevel calls LoadGameplay and disables this
 * component, which stops both movements.
 */
using UnityEngine;


public class PlayerWalking : MonoBehaviour
{
	public float _fSpeed = 0f;

	public Vector3 _V3PlayerStartPosi = Vector3.zero;
	public Vector3 _V3PlayerEndPosition = Vector3.zero;

	public Vector3 _V3CamStartPosition = Vector3.zero;
	public Vector3 _V3CamEndPosition = Vector3.zero;

	public Vector3 _V3CamStartRotation = Vector3.zero;
	public Vector3 _V3CamEndRotation = Vector3.zero;

	public Vector3 _V3CamLevelPosition = Vector3.zero;
	public Vector3 _V3CamLevelRotation = Vector3.zero;

	public Vector3 _V3InitialCamRotation = Vector3.zero;
	public Vector3 _V3FinalCamEndRotation = Vector3.zero;

	public bool _bIsMoving = true;
	public bool _bisLoadLevel = false;
	public bool _bReachposition = false;

	public Transform _TrCamera;

	Animation mAnimation;
	Transform mTransform;
	GameObject mGoForParticle;
	public bool _bCamReachRota = false;

	void Start ()
	{		
		_TrCamera.position = _V3CamStartPosition;
		_TrCamera.localEulerAngles = _V3InitialCamRotation;

		mTransform = gameObject.transform;
		mTransform.position = _V3PlayerStartPosi;
		mAnimation = GetComponent<Animation>( );
		// By the end of Start the camera holds the end pose. The start values written above are
		// replaced within the same call.
		mAnimation.Play( "WalkTap" );

		_TrCamera.position = _V3CamEndPosition;
		_TrCamera.localEulerAngles = _V3CamEndRotation;
	}
	
	void Update ()
	{
		// Walking runs first, so arrival and the LoadGameplay call can happen in the same frame.
		PlayerWalkToPoint();
		SetFirstLevel();
	}


	public void SetFirstLevel()
	{
		if( _bisLoadLevel == true )
		{
			if( _bReachposition == false )
			{
				if( !Mathf.Approximately( _TrCamera.position.x, _V3CamLevelPosition.x ) || !Mathf.Approximately( _TrCamera.position.y, _V3CamLevelPosition.y ) || !Mathf.Approximately( _TrCamera.position.z, _V3CamLevelPosition.z ) )
				{
					// The camera moves at twice the player's speed, and rotation turns at 19
					// degrees per second per unit of _fSpeed.
					_TrCamera.position = Vector3.MoveTowards( _TrCamera.position , _V3CamLevelPosition , Time.deltaTime * 2.0f * _fSpeed );
				}
				_TrCamera.eulerAngles = Vector3.MoveTowards( _TrCamera.eulerAngles , _V3CamLevelRotation , Time.deltaTime * 19.0f * _fSpeed );
			}
		}
		if( _bIsMoving == false )
		{
			// Runs every frame while the player is not moving, but it only fires once, because
			// disabling the component stops Update.
			TapToPlay.instance.LoadGameplay();
			_bisLoadLevel = false;
			enabled = false;
		}
	}

	private void PlayerWalkToPoint()
	{
		if( _bIsMoving == true )
		{
			if( _bReachposition == false )
			{
				mTransform.position = Vector3.MoveTowards( mTransform.position, _V3PlayerEndPosition, Time.deltaTime * _fSpeed );

				// MoveTowards lands exactly on the target once the remaining distance fits in one
				// step, so this exact check succeeds.
				if( Mathf.Approximately( mTransform.position.x, _V3PlayerEndPosition.x ) && Mathf.Approximately( mTransform.position.y, _V3PlayerEndPosition.y ) && Mathf.Approximately( mTransform.position.z, _V3PlayerEndPosition.z ) )
				{
					_bIsMoving = false;
				}

				// The z test assumes the walk goes toward increasing z. An end point at lower z
				// sets the flag on the first frame.
				if( mTransform.position.z > ( _V3PlayerEndPosition.z - 1.5f ) && _bisLoadLevel == false )
				{ 
					_bisLoadLevel = true;
				}
			}
		}
	}
	
}
