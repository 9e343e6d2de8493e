/*
 * Plays the game's sound effects and background music and keeps the sound and music volumes in
 * PlayerPrefs. Callers pass an ePlayClip value to PlayOneShotClip, which maps it to an assigned
 * clip on _SoundSource. PlayBackGroundMusic instead spawns a CSoundFading object to cross-fade
 * _MusicSource. Setting a volume property saves it and enables or disables the matching source. A
 * volume of 0 makes the play methods return early.
 */
using UnityEngine;

using GameBase;
using GameBase.Sound;

public enum ePlayClip
{
	PoleBoard,
	BallTap,
	ButtonClick,
	Revive,
	FireBasketNormal,
	FireBasketPerfect,
	BasketNormal,
	BasketPerfect,
	TimeOutBuzzer,
	FireBallThrow,
	FireLoop,
	HandBlock,
	HandsMove,
	PoleMove,
	CrowdGoalMade,
	CrowdGoalMiss,
	CoinsAdd,
	BonusPopup,
	TimeOutPopUP
}
public enum ePlayBackground
{
	MainMenu,
	Gameplay
}

public class SoundHandler : MonoBehaviour
{
	public static SoundHandler instance;	
	/// <summary>
	/// instance is assigned both here and in Awake, so it points to this object from construction
	/// on.
	/// </summary>
	SoundHandler()
	{
		instance = this;
	}
	
	/// <summary>
	/// Reads 0 until a value is saved; Start writes 1 on the first run. The setter applies the new
	/// value to _SoundSource at once.
	/// </summary>
	public float _SoundVolume
	{
		get {return PlayerPrefs.GetFloat("SoundsVolume");}
		set {PlayerPrefs.SetFloat("SoundsVolume",value);CheckSoundState();}
	}
	
	public float _MusicVolume
	{
		get{return PlayerPrefs.GetFloat("MusicVolume");}
		set {PlayerPrefs.SetFloat("MusicVolume",value);CheckMusicState();}
	}
	
	public AudioClip _AcPoleBoardSound;
	public AudioClip _AcBallTap;
	
	public AudioClip _AcButtonClick;
	public AudioClip _AcRevive;
	
	public AudioClip _AcMainMenu;
	public AudioClip _AcGamePlay;

	
	public AudioClip _AcFireGoalPerfect;
	public AudioClip _AcFireGoalNormal;
	
	public AudioClip _AcGoalPerfect;
	public AudioClip _AcGoalNormal;

	
	public AudioClip _AcTimeOutBuzzer;
	public AudioClip _AcFireBallTrow;
	public AudioClip _AcFireLoop;
	
	public AudioClip _AcPoleMove;
	public AudioClip _AcHandsMove;
	public AudioClip _AcHandsblock;
	
	public AudioClip _AcBonusShotPopUp;
	public AudioClip _AcTimeUpPopUp;
	
	public AudioClip _AcCoindAdd;
	
	public AudioClip _AcCrowdGoalMade;
	public AudioClip _AcCrowdGoalMiss;
	
	public AudioSource _MusicSource;
	public AudioSource _SoundSource;
	public AudioSource _AsBallTapSource;

	GameObject mFaderObject;
	CSoundFading mcsoundFading;
	AudioSource mAudiosource;

	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// A missing "InitialVolume" key reads as 0, so both volumes default to 1 only once. After
		// that, saved values, including 0, are kept.
		if(PlayerPrefs.GetInt("InitialVolume") == 0)
		{
			_SoundVolume = 1;
			_MusicVolume = 1;
			
			PlayerPrefs.SetInt("InitialVolume",1);
		}
		
		BBGameManager.sInstance._IsPauseButtonsClicked = false;
	}
	
	/// <summary>
	/// A volume of 0 disables the source entirely; any other value enables it and uses the volume
	/// directly.
	/// </summary>
	public void CheckSoundState()
	{
		if(_SoundVolume == 0)
		{
			_SoundSource.enabled = false;
			_SoundSource.volume = _SoundVolume;
		}
		
		else
		{
			_SoundSource.enabled = true;
			_SoundSource.volume = _SoundVolume;
		}
	}
	
	public void CheckMusicState()
	{
		if(_MusicVolume == 0)
		{
			_MusicSource.enabled = false;
			_MusicSource.volume = _MusicVolume;
		}
		
		else
		{
			_MusicSource.enabled = true;
			_MusicSource.volume = _MusicVolume;
		}
	}
	
	public void PlayOneShotClipBallTap(float vol = 1)
	{
		if(_SoundVolume == 0)
		{
			return;
		}

		_SoundSource.PlayOneShot(_AcBallTap,vol);
	}

	public void PlayOneShotClip(ePlayClip mePlayClip)
	{
		if(_SoundVolume == 0)
		{
			return;
		}
		
		switch (mePlayClip)
        {
            case ePlayClip.PoleBoard:
			_SoundSource.PlayOneShot(_AcPoleBoardSound);
            break;

            // Nothing plays here for BallTap; PlayOneShotClipBallTap plays _AcBallTap with a
            // caller-given volume scale.
            case ePlayClip.BallTap:
            break;

            case ePlayClip.ButtonClick:
			_SoundSource.PlayOneShot(_AcButtonClick);
            break;

            case ePlayClip.Revive:
			_SoundSource.PlayOneShot(_AcRevive);
			break;

			case ePlayClip.FireBasketNormal:
			_SoundSource.PlayOneShot(_AcFireGoalNormal);
			break;

			case ePlayClip.FireBasketPerfect:
			_SoundSource.PlayOneShot(_AcFireGoalPerfect);
			break;

			case ePlayClip.BasketNormal:
			_SoundSource.PlayOneShot(_AcGoalNormal);
			break;

			case ePlayClip.BasketPerfect:
			_SoundSource.PlayOneShot(_AcGoalPerfect);
			break;

			case ePlayClip.TimeOutBuzzer:
			_SoundSource.PlayOneShot(_AcTimeOutBuzzer);
			break;

			case ePlayClip.FireBallThrow:
			_SoundSource.PlayOneShot(_AcFireBallTrow);
			break;

			case ePlayClip.FireLoop:
			_SoundSource.PlayOneShot(_AcFireLoop);
			break;
			
			
			case ePlayClip.HandBlock:
			_SoundSource.PlayOneShot(_AcHandsblock);
			break;

			case ePlayClip.HandsMove:
			_SoundSource.PlayOneShot(_AcHandsMove);
			break;

			case ePlayClip.PoleMove:
			_SoundSource.PlayOneShot(_AcPoleMove);
			break;

			case ePlayClip.CrowdGoalMade:
			_SoundSource.PlayOneShot(_AcCrowdGoalMade);
			break;

			case ePlayClip.CrowdGoalMiss:
			_SoundSource.PlayOneShot(_AcCrowdGoalMiss);
			break;
			
			case ePlayClip.CoinsAdd:
			_SoundSource.PlayOneShot(_AcCoindAdd);
			break;
			
			case ePlayClip.BonusPopup:
			_SoundSource.PlayOneShot(_AcBonusShotPopUp);
			break;
			
			case ePlayClip.TimeOutPopUP:
			_SoundSource.PlayOneShot(_AcTimeUpPopUp);
			break;
		}
	}

	/// <summary>
	/// Each call creates a new GameObject holding a CSoundFading, which fades _MusicSource to the
	/// chosen clip and then destroys itself. mFaderObject keeps only the most recent one.
	/// </summary>
	public void PlayBackGroundMusic(ePlayBackground mePlayBackground)
	{
		if(_MusicVolume == 0)
		{
			return;
		}
		
		switch (mePlayBackground)
        	{
            		case ePlayBackground.MainMenu:

			mFaderObject = new GameObject();
			mcsoundFading = mFaderObject.AddComponent<CSoundFading>();
			mcsoundFading.FadeToClip(_MusicSource,_AcMainMenu);
			break;

			case ePlayBackground.Gameplay:

			mFaderObject = new GameObject();
			mcsoundFading = mFaderObject.AddComponent<CSoundFading>();
			mcsoundFading.FadeToClip(_MusicSource,_AcGamePlay);
			break;
		}
	}
	
	/// <summary>
	/// Plays _AcFireLoop on the AudioSource of the ring flame object, enabling that source first.
	/// It plays nothing when the sound volume is 0.
	/// </summary>
	public void FireParticleSoundLoop()
	{
		if(_SoundVolume == 0)
		{
			return;
		}
		mAudiosource = ParticleHandler._instance._GoRingFlame.GetComponent<AudioSource>();
		mAudiosource.enabled = true;
		mAudiosource.clip = _AcFireLoop;
		mAudiosource.Play();
	}

}
