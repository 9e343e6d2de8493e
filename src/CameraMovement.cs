/*
 * Plays a looping sequence of camera shots, each taken from one CameraMovingInfo entry, while the
 * game state is GameState. ChangeCamData places the moving camera at a shot's start position and
 * rotation, loads its targets and speeds, and turns the user camera off. Each LateUpdate,
 * CamMoveRotate steps position and rotation toward those targets and then moves on to the next
 * shot, wrapping to shot 0 after the last. StopMovingCam hands control back by showing the player,
 * turning the user camera on and deactivating this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BBGameMeunManager {
	/// <summary>
	/// The enum's only member has the value 0, so every state check compares _siGameState with 0.
	/// </summary>
	public enum GameCurrentState { GameState }
}

public class CameraMovement : MonoBehaviour {

public static CameraMovement _instance;
public List<CameraMovingInfo> _CamMove;
public GameObject _GoCamera;
public GameObject _GoMainCam;
public Vector3 _V3TargetPosi;
public Vector3 _V3TargetRotaion;
public GameObject _GoHandler;
public int _iCameraNumber=0;
/// <summary>
/// While true, CamMoveRotate does nothing; ChangeCamData clears it once a valid shot is loaded.
/// </summary>
public bool _isChanged=true;
/// <summary>
/// The two reached flags persist across frames, so rotation and position may finish on different
/// frames before the shot ends.
/// </summary>
private bool mbReachRotation;
private bool mbReachPosition;
private float mfMovingSpeed;
private float mfRotatingSpeed;

public GameObject _mPlayer;

	CameraMovement()
	{
		_instance = this;
	}

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		// Only seeds the first shot in GameState, from shot 0 by default.
		if(BBGameManager._siGameState == (short)BBGameMeunManager.GameCurrentState.GameState)
		{
			ChangeCamData(_iCameraNumber);
		}
	}

	void OnEnable()
	{
		if(BBGameManager._siGameState == (short)BBGameMeunManager.GameCurrentState.GameState)
		{
			// In GameState the player is hidden while the camera sequence plays; StopMovingCam
			// shows it again.
			ObjectCollection.instance._GoPlayer.SetActive(false);
		}
	}

	void ChangeCamData(int pvalue)
	{
		// An index at or past the end of the list is ignored, which leaves the current targets and
		// _isChanged unchanged.
		if(pvalue < _CamMove.Count)
		{
			_GoCamera.transform.localPosition = _CamMove[pvalue]._V3Startposi;
			_GoCamera.transform.localEulerAngles = _CamMove[pvalue]._V3StartRotation;
			_V3TargetPosi = _CamMove[pvalue]._V3EndPosi;
			_V3TargetRotaion = _CamMove[pvalue]._V3Endrotation;
			// The user camera stays off until StopMovingCam turns it back on.
			ObjectCollection.instance._TrUserCamera.GetComponent<Camera>().enabled = false;
			mfRotatingSpeed = _CamMove[pvalue]._flRotationSpeed;
			mfMovingSpeed = _CamMove[pvalue]._flMovingSpeed;
			_isChanged = false;
		}
	}

	void LateUpdate()
	{
		// The camera references fall back to ObjectCollection when unset in the Inspector, and are
		// checked again every frame.
		if(_GoCamera == null)
		{
			_GoCamera = ObjectCollection.instance._GoMovingCam;
		}
		if(_GoMainCam == null)
		{
			_GoMainCam = ObjectCollection.instance._GoMainCam;
		}
		if(BBGameManager._siGameState == (short)BBGameMeunManager.GameCurrentState.GameState)
		{
			CameraMoveing();
		}
	}

	public void CameraMoveing()
	{
		// Cases 0 to 2 behave the same as any positive index inside the list.
		switch(_iCameraNumber)
		{
		case 0:
			CamMoveRotate();
			break;
		case 1:
			CamMoveRotate();
			break;
		case 2:
			CamMoveRotate();
			break;
		default:
			// Shots past the third play the same way; an index past the list wraps back to
			// shot 0. A negative index, such as -1, does nothing here.
			if(_iCameraNumber >= _CamMove.Count)
			{
				_iCameraNumber = 0;
				ChangeCamData(_iCameraNumber);
			}
			else if(_iCameraNumber > 0)
			{
				CamMoveRotate();
			}
			break;
		}
	}
	
	public void StopMovingCam()
	{
		ObjectCollection.instance._GoPlayer.SetActive(true);
		ObjectCollection.instance._TrUserCamera.GetComponent<Camera>().enabled = true;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Each step moves by at most speed times deltaTime. For example, a rotating speed of 30 at a
	/// deltaTime of 0.02 moves the Euler vector 0.6 degrees along a straight line.
	/// </summary>
	public void CamMoveRotate()
	{
		if(!_isChanged)
		{
			// Each rotation axis counts as reached within 0.1 degrees of its target, either way
			// round, so 359.95 reaches 0.
			if(Mathf.Abs(Mathf.DeltaAngle(_GoCamera.transform.localEulerAngles.x, _V3TargetRotaion.x)) <= 0.1f)
			{
				if(Mathf.Abs(Mathf.DeltaAngle(_GoCamera.transform.localEulerAngles.y, _V3TargetRotaion.y)) <= 0.1f)
				{
					if(Mathf.Abs(Mathf.DeltaAngle(_GoCamera.transform.localEulerAngles.z, _V3TargetRotaion.z)) <= 0.1f)
					{
						mbReachRotation = true;
					}
					else{
						_GoCamera.transform.localEulerAngles = (Vector3.MoveTowards(_GoCamera.transform.localEulerAngles,_V3TargetRotaion,mfRotatingSpeed*Time.deltaTime));
					}
				}
				else{
					_GoCamera.transform.localEulerAngles = (Vector3.MoveTowards(_GoCamera.transform.localEulerAngles,_V3TargetRotaion,mfRotatingSpeed*Time.deltaTime));
				}
			}
			else{
				_GoCamera.transform.localEulerAngles = (Vector3.MoveTowards(_GoCamera.transform.localEulerAngles,_V3TargetRotaion,mfRotatingSpeed*Time.deltaTime));
			}
			
			
			// This check compares the local position exactly, as the stepping moves it.
			// MoveTowards lands exactly on its target once that target is within one step.
			if(_GoCamera.transform.localPosition.x  ==  _V3TargetPosi.x)
			{
				if(_GoCamera.transform.localPosition.y  ==  _V3TargetPosi.y)
				{
					if(_GoCamera.transform.localPosition.z  ==  _V3TargetPosi.z)
					{
						mbReachPosition = true;
					}
					else
					{
						_GoCamera.transform.localPosition = (Vector3.MoveTowards(_GoCamera.transform.localPosition,_V3TargetPosi,mfMovingSpeed*Time.deltaTime));
					}
				}
				else
				{
					_GoCamera.transform.localPosition = (Vector3.MoveTowards(_GoCamera.transform.localPosition,_V3TargetPosi,mfMovingSpeed*Time.deltaTime));
				}
			}
			else{
				_GoCamera.transform.localPosition = (Vector3.MoveTowards(_GoCamera.transform.localPosition,_V3TargetPosi,mfMovingSpeed*Time.deltaTime));
			}
			
			// Ending a shot clears both flags first so that the next shot starts unreached. With
			// three shots, index 2 wraps to 0.
			if(mbReachRotation && mbReachPosition)
			{
					mbReachRotation = false;
					mbReachPosition = false;
					if(_iCameraNumber < _CamMove.Count-1)
					{
						_iCameraNumber++;
					}
					else{
						_iCameraNumber = 0;
					}
					_isChanged = true;
					if(_iCameraNumber < _CamMove.Count)
					{
						ChangeCamData(_iCameraNumber);
					}
			}
			// After an advance this reads the new shot's flag, but both flags are already cleared,
			// so a shot never advances twice in one frame. For flagged shots, reaching either
			// target alone ends the shot.
			if(_CamMove[_iCameraNumber]._boRotationMovement)
			{
				if(mbReachRotation || mbReachPosition)
				{
					mbReachRotation = false;
					mbReachPosition = false;
					if(_iCameraNumber < _CamMove.Count-1)
					{
						_iCameraNumber++;
					}
					else{
						_iCameraNumber = 0;
					}
					_isChanged = true;
					if(_iCameraNumber < _CamMove.Count)
					{
						ChangeCamData(_iCameraNumber);
					}
				}
			}
		}
	}
}

/// <summary>
/// Serializable so that the entries of the _CamMove list can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class CameraMovingInfo
{
	public Vector3 _V3Startposi;
	public Vector3 _V3EndPosi;
	public Vector3 _V3StartRotation;
	public Vector3 _V3Endrotation;
	public bool _boXRotation;
	public bool _boYRotation;
	public bool _boZRotation;
	public float _flMovingSpeed;
	public float _flRotationSpeed;
	public bool _boRotation;
	public bool _boMovement;
	public bool _boRotationMovement;
}
