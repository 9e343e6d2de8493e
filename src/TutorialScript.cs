/*
 * Plays a swipe tutorial. A hand image grows into view, then moves right, back to the middle, up,
 * and back to the middle again. Meanwhile a row of path dots is redrawn as a projectile arc
 * derived from the hand's offset. ScalingTouchPosi grows the press image and then starts Step1,
 * and Update drives the step machine. A mouse release or Submit ends the tutorial and restores
 * game state, dots and UI interactions. Finishing Step4 instead spawns the tutorial page prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour 
{
	public List<GameObject> _PathImg;
	/// <summary>
	/// Steps run in declaration order. While the state is None, the hand stays still until the
	/// press-image scaling finishes.
	/// </summary>
	public enum eLessonTypes
	{
		None = 0,
		Step1,
		Step2,
		Step3,
		Step4
	}
	
	private eLessonTypes meLessonTypes;
	public GameObject _GoHandRelease,_HandPressImg;
	public GameObject _HandImg, _GoLefEnd, _GoMiddle, _GoUp;
	private Vector3 _V3Start1, _V3End1, _V3Rot;

	private RectTransform mRectTRansform;

	// Use this for initialization
	void Start () 
	{
		_HandImg.SetActive(false);
		_HandPressImg.SetActive(false);
		meLessonTypes = eLessonTypes.None;
		mRectTRansform =_HandPressImg.gameObject.GetComponent<RectTransform> ();
		// The coroutine is started by name so it can restart itself the same way; its first check
		// comes after 0.9 s.
		StartCoroutine("ScalingTouchPosi", 0.9f);
		BBSideControlHandler.sinstance.SetDotsState(false);
		// Game state stays None while the tutorial runs, and Update sets it back to GamePlay when
		// the player dismisses the tutorial.
		BBGameManager.sInstance._eGameState = eGameState.None;
		
		// This is the same arc calculation as PathEditingFunction, done once so the dots are
		// already placed before the first step begins.
		_V3CurrentVelocity = _HandImg.transform.localPosition - _V3Start1 + _V3InitialVelocity;
		_V3CurrentVelocity.y += (_HandImg.transform.localPosition.x - _V3Start1.x) + (_V3InitialVelocity.x);
		for(int i =0; i< _PathImg.Count; i ++)
		{
			mfTimeInterval = i * (0.015f * (_V3CurrentVelocity+ _V3InitialVelocity).magnitude);
			mV3tDistance = ((_V3CurrentVelocity + _V3InitialVelocity) * mfTimeInterval) + (0.5f * Physics.gravity * mfTimeInterval * mfTimeInterval);
			_PathImg[i].transform.localPosition =  ObjectCollection.instance._UICamera.ScreenToWorldPoint(mV3tDistance)  + mV3AddValue;
		}
		GamePlayScript._sInstance.OnDisableUIInteractions();
	}
	
	void EnableHand()
	{
		_V3End1 = _GoLefEnd.transform.localPosition;
	}
	
	private IEnumerator ScalingTouchPosi(float mvalue)
	{
		yield return new WaitForSeconds(mvalue);
		// The press image grows toward scale one by 1.9 × deltaTime per pass, rechecked every 0.01
		// s, until its x scale reaches 0.7. An image that starts at 0.7 or larger skips straight
		// to Step1 without ever showing the hand.
		if(mRectTRansform.localScale.x < 0.7f)
		{
			_GoHandRelease.SetActive(false);
			_HandImg.SetActive(true);
			_HandPressImg.SetActive(true);
			mRectTRansform.localScale = Vector3.MoveTowards(mRectTRansform.localScale, Vector3.one, Time.deltaTime * 1.9f);
			StartCoroutine("ScalingTouchPosi", 0.01f);
		}
		else
		{
			meLessonTypes = eLessonTypes.Step1;
			EnableHand();
		}
	}
	private Vector3 _V3InitialVelocity = new Vector3(150f, 158f, 0);
	private Vector3 _V3CurrentVelocity;
	private float mfTimeInterval;
	private Vector3 mV3tDistance;
	private Vector3 mtemp,mV3TargetPosition;
	public float _fangle = 10;
	private Vector3 mV3AddValue = new Vector3(-190f, -100f, 0f);
	// Update is called once per frame
	void Update () 
	{
		HnadMovingFucntionality(meLessonTypes);
		// A mouse release or held Submit ends the tutorial at any step. Destroy takes effect after
		// this frame, so the restoring lines below still run.
		if(Input.GetMouseButtonUp(0) || Input.GetButton("Submit"))
		{
			Destroy(this.gameObject);
			BBGameManager.sInstance._eGameState = eGameState.GamePlay;
			BBSideControlHandler.sinstance.SetDotsState(true);
			PlayerHandler._sinstance.SetPlayer(DataHandler._instance.PlayerNumber);
			if(GamePlayScript._sInstance)
			{
				GamePlayScript._sInstance.OnEnableUIInteractions();
			}
		}
		else if(BBGameManager.sInstance._eGameState == eGameState.GameOver)
		{
			Destroy(this.gameObject);
			if(GamePlayScript._sInstance)
			{
				GamePlayScript._sInstance.OnEnableUIInteractions();
			}
		}
		
	}
	/// <summary>
	/// Each step moves the hand toward its target at 60 units per second, checking only one axis.
	/// When the hand reaches or passes the target, the next step starts with a new target.
	/// </summary>
	void HnadMovingFucntionality(eLessonTypes melessonType)
	{
		switch(melessonType)
		{
			case eLessonTypes.Step1:
			{
				// Step1 checks x only, so it ends once the hand's x is at or beyond the left end
				// marker's x.
				if(_HandImg.transform.localPosition.x < _V3End1.x)
				{
					_HandImg.transform.localPosition = Vector3.MoveTowards(_HandImg.transform.localPosition, _V3End1, Time.deltaTime * 60f);
				}
				else
				{
					meLessonTypes = eLessonTypes.Step2;
					mV3TargetPosition = _HandImg.transform.localPosition;
					mV3TargetPosition = _GoMiddle.transform.localPosition;
				}
				_V3CurrentVelocity = _HandImg.transform.localPosition - _V3Start1 + _V3InitialVelocity;
				_V3CurrentVelocity.y += (_HandImg.transform.localPosition.x - _V3Start1.x) + (_V3InitialVelocity.x);
				for(int i =0; i< _PathImg.Count; i ++)
				{
					mfTimeInterval = i * (0.015f * (_V3CurrentVelocity+ _V3InitialVelocity).magnitude);
					mV3tDistance = ((_V3CurrentVelocity + _V3InitialVelocity) * mfTimeInterval) + (0.5f * Physics.gravity * mfTimeInterval * mfTimeInterval);
					_PathImg[i].transform.localPosition =  ObjectCollection.instance._UICamera.ScreenToWorldPoint(mV3tDistance)  + mV3AddValue;
				}
				
			}
			break;
			case eLessonTypes.Step2:
			{
				// Step2 ends once the hand's x is at or below the middle marker's x.
				if(_HandImg.transform.localPosition.x > mV3TargetPosition.x)
				{
					_HandImg.transform.localPosition = Vector3.MoveTowards(_HandImg.transform.localPosition, mV3TargetPosition, Time.deltaTime * 60f);
				}
				else
				{
					meLessonTypes = eLessonTypes.Step3;
					mV3TargetPosition = _HandImg.transform.localPosition;
					mV3TargetPosition = _GoUp.transform.localPosition;
				}
				PathEditingFunction();
			}
				break;
			case eLessonTypes.Step3:
			{
				// Step3 ends once the hand's y reaches the up marker's y.
				if(_HandImg.transform.localPosition.y < mV3TargetPosition.y)
				{
					_HandImg.transform.localPosition = Vector3.MoveTowards(_HandImg.transform.localPosition, mV3TargetPosition, Time.deltaTime * 60f);
				}
				else
				{
					meLessonTypes = eLessonTypes.Step4;
					mV3TargetPosition = _HandImg.transform.localPosition;
					mV3TargetPosition = _GoMiddle.transform.localPosition;
				}
				PathEditingFunction();
			}
				break;
			case eLessonTypes.Step4:
			{
				if(_HandImg.transform.localPosition.y > mV3TargetPosition.y)
				{
					_HandImg.transform.localPosition = Vector3.MoveTowards(_HandImg.transform.localPosition, mV3TargetPosition, Time.deltaTime * 60f);
				}
				else
				{
					// Reaching the middle a second time ends the lesson by spawning the tutorial
					// page prefab and destroying this object.
					Instantiate(BBGameManager.sInstance._TutorialPage);
					Destroy(gameObject);
				}
				PathEditingFunction();
			}
			break;
		}
	}
	/// <summary>
	/// The velocity is the hand offset from _V3Start1 plus (150, 158), with the x offset plus 150
	/// added again to y. Dot i sits at time t = i × 0.015 × |v + v0| along the arc. For example,
	/// with zero offset, v = (150, 308), v + v0 = (300, 466) with magnitude about 554, so dot 1
	/// gets t ≈ 8.31. Under the default gravity that places it near (2494, 3535) before
	/// ScreenToWorldPoint and the (-190, -100) shift.
	/// </summary>
	void PathEditingFunction()
	{
		_V3CurrentVelocity = _HandImg.transform.localPosition - _V3Start1 + _V3InitialVelocity;
		_V3CurrentVelocity.y += (_HandImg.transform.localPosition.x - _V3Start1.x) + (_V3InitialVelocity.x);
		for(int i =0; i< _PathImg.Count; i ++)
		{
			mfTimeInterval = i * (0.015f * (_V3CurrentVelocity+ _V3InitialVelocity).magnitude);
			mV3tDistance = ((_V3CurrentVelocity + _V3InitialVelocity) * mfTimeInterval) + (0.5f * Physics.gravity * mfTimeInterval * mfTimeInterval);
			_PathImg[i].transform.localPosition =  ObjectCollection.instance._UICamera.ScreenToWorldPoint(mV3tDistance)  + mV3AddValue;
		}
	}
}
