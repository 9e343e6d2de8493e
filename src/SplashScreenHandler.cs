/*
 * Starts the external SDK, turns off background ads and hides banners. Three seconds later it
 * initializes the external interface, loads scene index 1 and asks for sign-in. When sign-in
 * answers, the SideControl scene loads. DontDestroyOnLoad keeps this object alive through the
 * first scene change so that callback can still run.
 */
using UnityEngine;

public class SplashScreenHandler : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		Invoke("LoadMainScene",3f);
		DontDestroyOnLoad(gameObject);
	}
	void LoadMainScene()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
		Application.LoadLevel(1);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn,string.Empty, ExternalCallBack);
	}
	void ExternalCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Application.LoadLevel("SideControl");
	}
}
