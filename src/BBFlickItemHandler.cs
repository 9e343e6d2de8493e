/*
 * Drives one thrown basketball from its release to its landing, using its physics collisions and
 * triggers. Entering "RingCollider" and then "Goal" records a goal. Entering "base-1" without a
 * goal records a miss. The first contact with "Basketcourt" ends the throw. A goal clears
 * mbKeepLevel, so the landing schedules LoadNextLevel, which advances LevelEditor and then hands
 * control back. Without a goal, the landing hands control back at once through the callback given
 * to Initialize.
 */
using UnityEngine;
using System.Collections;

using GameBase;


public class BBFlickItemHandler : MonoBehaviour
{
	public delegate void Callback(ePlayerState pePlayerState);
	
	public static BBFlickItemHandler _sinstance;
	
	Callback ControlCallBack;
	
	bool mbKeepLevel = true;

	public bool _bisGoalHappened;
	public DestroyAfterFadeOut _destroyAfterFadeOut;
	public Collider _BallCollider;
	public Rigidbody _RbBasketBall;

	bool mbIsGrounded = false;
	
	bool mbIsBallCameInsideRing = false;
	
	bool mbIsConrolReturned = false;

	TrailRenderer mTrailRender;

	BBFlickItemHandler()
	{
		_sinstance = this;
	}
	
	/// <summary>
	/// Resets only the grounded and goal flags and stores the callback. mbKeepLevel,
	/// mbIsConrolReturned and the ring flag keep their current values.
	/// </summary>
	public void Initialize (Callback pCallBack = null)
	{
		enabled = false;
		
		mbIsGrounded = false;
		
		_bisGoalHappened = false;
		
		ControlCallBack = pCallBack;	
	}
	
	/// <summary>
	/// With no callback it only logs. Otherwise it signals ePlayerState.Tap, except while the game
	/// is in Revive or GameOver.
	/// </summary>
	public void ReturnControl()
	{
		if(ControlCallBack == null)
		{
			print("NULL Call Back :");
			return;
		}
		
		if(BBGameManager.sInstance._eGameState != eGameState.Revive && BBGameManager.sInstance._eGameState != eGameState.GameOver)
		{
			ControlCallBack(ePlayerState.Tap);
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.collider.name.Equals("Board") || other.collider.name.Equals("Ring_01") || other.collider.name.Equals("GoalRing"))
		{
			SoundHandler.instance.PlayOneShotClip(ePlayClip.PoleBoard);
			GameModeHandler._instance._bIsPerfectGoal = false;
		}

		if(other.collider.name.Equals("Basketcourt"))
		{
			mbIsBallCameInsideRing = false;

			// play sound fo rtouching col 
			SoundHandler.instance.PlayOneShotClip(ePlayClip.BallTap);

			// mbIsGrounded makes this block run once per ball, so bounces on the court after the
			// first replay the sound and nothing else.
			if(!mbIsGrounded)
			{
				mbIsGrounded = true;
				
				enabled = false;
				
				_destroyAfterFadeOut.enabled = true;
				
				if(_bisGoalHappened)
				{
					if(!mbIsConrolReturned && mbKeepLevel)
					{
						ReturnControl();
					}
				}
				
				else
				{
					// Check for quickshot
					GameModeHandler._instance.GoalMade();
					
					// mbKeepLevel is false after a goal, so in that case control is handed back by
					// LoadNextLevel instead, not here.
					if(!mbIsConrolReturned && mbKeepLevel)
					{
						ReturnControl();
					}
				}

				ChecktoLoadLevels();
				
				// Restored after ChecktoLoadLevels has read it, so a later landing does not
				// schedule another level load.
				mbKeepLevel = true;
			}
		}
		
		else if(other.gameObject != null && _BallCollider != null)
		{
			Physics.IgnoreCollision(other.gameObject.GetComponent<Collider>(), _BallCollider);
		}
	}
	
	public void SetTrailRender(bool mbool)
	{
		if(mbool)
		{
			mTrailRender = gameObject.AddComponent<TrailRenderer>();
			mTrailRender.receiveShadows = false;
			mTrailRender.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			mTrailRender.useLightProbes = false;
			mTrailRender.startWidth = 0.5f;
			mTrailRender.endWidth = 0.2f;
			mTrailRender.time = 0.5f;
			mTrailRender.material = BBGameManager.sInstance._MaBallTrialMaterial;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("RingCollider"))
		{
			mbIsBallCameInsideRing = true;
		}
		
		// The goal counts only if "RingCollider" was entered first and no goal has been recorded
		// for this ball. GoalMade runs here only in Arcade; in the landing branch, it runs only
		// when no goal was recorded.
		if(mbIsBallCameInsideRing && !_bisGoalHappened && other.name.Equals("Goal"))
		{
			SoundHandler.instance.PlayOneShotClip(ePlayClip.CrowdGoalMade);
			GameModeHandler._instance._bIsGoalDone = true;
			
			GamePlayScript._sInstance.SetQuickBar(false);
			
			if(BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade)
			{
				GameModeHandler._instance.GoalMade();
			}

			CameraShake.sinstance.Shake();

			mbIsBallCameInsideRing = false;

			_bisGoalHappened = true;

			BBSideControlHandler.sinstance.ResetDots();
			
			mbKeepLevel = false;
	
			StartCoroutine(ParticleDisable(0.4f));
		}
		
		else if(other.name.Equals("base-1") && !_bisGoalHappened)
		{
			SoundHandler.instance.PlayOneShotClip(ePlayClip.CrowdGoalMiss);
			
			GamePlayScript._sInstance._TeGoalParticleText.text = ""; 
			
			GamePlayScript._sInstance._TeScoreOncombos.text = "Missed";
			
			GUIHandler._sinstance._PopupScreenManager.LoadGUIItemManager("GoalMiss");
			
			// Ignore Collision with Collider so that next time ball not get collided with collider 

			Physics.IgnoreCollision(other.gameObject.GetComponent<Collider>(), _BallCollider);
		}
	}
	
	/// <summary>
	/// Invoke calls LoadNextLevel by name, so renaming that method breaks the call silently. The
	/// delay is 1 s in Arcade and 0.1 s in other modes.
	/// </summary>
	void ChecktoLoadLevels()
	{
		if(!mbKeepLevel)
		{
			if(BBGameManager.sInstance._eGameTypes == eGameTypes.Arcade)
			{
				Invoke("LoadNextLevel",1f);
			}
			else
			{
				Invoke("LoadNextLevel",0.1f);
			}
		}
	}
	
	void LoadNextLevel()
	{
		LevelEditor.sinstance.RestartLevel();
		
		_destroyAfterFadeOut._CanDestroyImmediate = true;

		// The pre-increment stores the new level index before it is loaded. ReturnControl below
		// runs whether or not the load reports true.
		if(LevelEditor.sinstance.LoadNextLevel(++LevelEditor.sinstance._iCurrentLevel))
		{
			mbIsConrolReturned = true;	
			BBGameManager.sInstance.OnLevelComplete();
		}


		ReturnControl();
		
	}
	
	IEnumerator ParticleDisable(float waitTime)
	{
    	yield return new WaitForSeconds(waitTime);
		
		ParticleHandler._instance._GoRingflamePArticle.SetActive(false);
		
		StopCoroutine("ParticleDisable");
	}
}
