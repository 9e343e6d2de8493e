/*
 * Runs the settings screen. Start syncs the shadow toggle images, the volume sliders and the
 * sign-in label with stored state, and polls the microphone state every half second. Update copies
 * both slider values into SoundHandler on every frame. Button presses arrive through
 * OnSelectedEvent, keyed by item name. Sign-in and sign-out go out as external requests, and the
 * buttons stay disabled until ExternalCallBack re-enables them and refreshes the label. Leaving
 * the screen removes the settings canvas that matches the build type and hands interaction back to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingsScript : GuiItemsManagerExtended {

	public Slider _SFXSlider, _MusicSlider;
	public Image _ImgLeft, _ImgRight, _ImgGooglePlay, _ImgRestore, _ImgSoundSlider, _ImgMusicSlider;
	public Sprite _SpSoundSlider, _SpSoundSliderHighLighted, _SpMusicSlider, _SpMusicSliderHighLighted;
	public Text _TeSign, _TeRestore;
	public GameObject _OptOutOn, _OptOutoff;
	public GameObject ShadowText,ShadowObjects,GoogleText,GoogleObjects;
	private Color mColor;
	/// <summary>
	/// The Google Play button and its caption, which BuiltType hides for Custom builds.
	/// </summary>
	[SerializeField]
	private GameObject _GoGgleBtn,GgleText;
	void Start () 
	{
		ShadowObjects.SetActive (false);
		ShadowText.SetActive (false);
		BeginEntry (null);
		BuiltType();
		// Polling from the first frame keeps the opt-out buttons in step with IsMicOn even when no
		// MicCallback arrives.
		InvokeRepeating("SetMicButtonStatus",0,0.5f);
		
		// A SetShadow value of 0 shows the left image; any other value shows the right one.
		if(DataHandler._instance.SetShadow == 0)
		{
			_ImgLeft.enabled = true;
			_ImgRight.enabled = false;
		}
		else
		{
			_ImgLeft.enabled = false;
			_ImgRight.enabled = true;
		}
		_SFXSlider.value = SoundHandler.instance._SoundVolume;
		_MusicSlider.value = SoundHandler.instance._MusicVolume;
		if(ExternalInterfaceHandler.Instance.IsUserSignedIn)
		{
			_TeSign.text = "Sign - Out";
		}
		else
		{
			_TeSign.text = "Sign - In";
		}
	}
	void BuiltType()
	{
		// Both Custom and CustomWithQuit builds hide the Google Play controls; if either reference
		// is unassigned, nothing is hidden.
		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom ||ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit )
		{
			if(_GoGgleBtn != null && GgleText != null)
			{
				_GoGgleBtn.SetActive(false);
				GgleText.SetActive(false);
			}
		}
	}
	void DisableButtons()
	{
		SetEnable(false);
	}
	void EnableButtons()
	{
		SetEnable(true);        
	}
	// Update is called once per frame
	void Update () 
	{
		// While this screen is open the sliders are the only source of volume: each frame they
		// overwrite both the live AudioSource volumes and the stored values, so a drag is heard at
		// once.
		SoundHandler.instance._MusicSource.volume = _MusicSlider.value;
		SoundHandler.instance._MusicVolume = _MusicSlider.value;
		SoundHandler.instance._SoundSource.volume = _SFXSlider.value;
		SoundHandler.instance._SoundVolume = _SFXSlider.value;
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnBack();
		}
	}
	
	public override void OnSelectedEvent(GUIItem pItem)
	{
		// A press during the entry or exit animation is ignored entirely, and no click sound
		// plays.
		if(mbAnimating)
		{
			return;
		}
		SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick);

		switch(pItem.name)
		{
		case "Shadow":
			// The value flips between 1 and 0. Going from 1 to 0 calls SetShadow(0.5f); going from
			// 0 to 1 calls SetShadow(0f). Any other stored value leaves everything unchanged.
			if(DataHandler._instance.SetShadow ==  1)
			{
				DataHandler._instance.SetShadow = 0;
				_ImgLeft.enabled = true;
				_ImgRight.enabled = false;
				BBGameManager.sInstance.SetShadow(0.5f);
			}
			else if(DataHandler._instance.SetShadow == 0)
			{
				DataHandler._instance.SetShadow = 1;
				_ImgLeft.enabled = false;
				_ImgRight.enabled = true;
				BBGameManager.sInstance.SetShadow(0f);
			}
			break;
			
		case "GooglePlay":
			// The buttons stay disabled until ExternalCallBack runs, which prevents a second sign
			// request from starting while one is pending.
			DisableButtons();
			if(ExternalInterfaceHandler.Instance.IsUserSignedIn)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignOut,string.Empty, ExternalCallBack);
			}
			else
			{

				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn,string.Empty, ExternalCallBack);
			}
			break;
			
		case "Back":
			OnBack();
			break;
		case "OptOutOn":
			// The string "1" or "0" is the requested mic state. MicCallback refreshes the buttons
			// from IsMicOn whatever result comes back.
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"1", MicCallback);
			break;

		case "OptOutOff":
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"0", MicCallback);
			break;
			
		case "PrivacyPolicy":
			Application.OpenURL("http://privacy.example/privacy-policy/");
			break;
		}
	}
	void MicCallback(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		SetMicButtonStatus();
	}
	void SetMicButtonStatus()
	{
		if(ExternalInterfaceHandler.Instance.IsMicOn)
		{
			_OptOutoff.gameObject.SetActive(true);
			_OptOutOn.gameObject.SetActive(false);
		}
		else
		{
			_OptOutoff.gameObject.SetActive(false);
			_OptOutOn.gameObject.SetActive(true);
		}
	}
	void OnBack()
	{
		// FreeWithAlphonso builds remove a differently named settings canvas; every other build
		// type removes SettingsCanvasAndroid.
		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
		{
			RemoveGUIItemManager("SettingsCanvasAndroidAlphasoo",null, null, _ScreenManager, 0, true);
		}
		else
		{
			RemoveGUIItemManager("SettingsCanvasAndroid",null, null, _ScreenManager, 0, true);
		}

		if(MainMenuScript.instance != null)
		{
			MainMenuScript.instance.OnEnableUIInteractions();
		}
	}
	void LoadScreen(string mRemovingScreen, string mLoadingScreen, ScreenManager mScreenmanager)
	{
		RemoveGUIItemManager(mRemovingScreen, mLoadingScreen, mScreenmanager, _ScreenManager, 0, true);
	}
	/// <summary>
	/// Buttons are re-enabled first, for every request type. Sign-in and sign-out set the label
	/// from IsUserSignedIn rather than from receivedStatus, so it shows the real state even when a
	/// request fails.
	/// </summary>
	void ExternalCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		EnableButtons();
		switch(reqType)
		{
		case eEXTERNAL_REQ_TYPE.SignIn:
		{
			if(ExternalInterfaceHandler.Instance.IsUserSignedIn)
			{
				_TeSign.text = "Sign - Out";
			}
			else
			{
				_TeSign.text = "Sign - In";
			}
		}
			break;
			
		case eEXTERNAL_REQ_TYPE.SignOut:
		{
			if(ExternalInterfaceHandler.Instance.IsUserSignedIn)
			{
				_TeSign.text = "Sign - Out";
			}
			else
			{
				_TeSign.text = "Sign - In";
			}
		}
			break;
		case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
		{
			// A purchase is applied only when the status is exactly "true". Id "1" stores the
			// ads-removed flag in PlayerPrefs, "2" unlocks players, "3" unlocks balls, and any
			// other id is ignored.
			if(receivedStatus == "true")
			{
				switch (requestedId)
				{
				case "1":
					PlayerPrefs.SetInt("AdssRemoved", 1);
					break;
				case "2":
					DataHandler._instance.InAppUnlockPlayers();
					break;
				case "3":
					DataHandler._instance.InAppUnlockBalls();
					break;
				}
			}
		}
			break;
		}
	}
}
