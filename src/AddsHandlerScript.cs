/*
 * Turns ad requests from game code into requests to ExternalInterfaceHandler: banners at the top
 * or bottom of the screen, hiding them, and video ads.
 */
using UnityEngine;

using GameBase;
using GameBase.Sound;

public class AddsHandlerScript : MonoBehaviour 
{
	public static AddsHandlerScript instance;

	AddsHandlerScript()
	{
		instance = this;
	}
	
	void Start () 
	{
	}
	
	
	/// <summary>
	/// palignment 0 means top and 1 means bottom, and any other value does nothing. mState 0 shows
	/// the banner, and any other value hides it.
	/// </summary>
	public void BannerAddsManaging(int mState, int palignment)
	{
		switch(palignment)
		{
		case 0:
			if(mState == 0)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads);
			}
			else
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
			}
			break;
		case 1:
			if(mState == 0)
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads);
			}
			else
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
			}
			break;
		}
	}
	

	/// <summary>
	/// Type 1 requests a video ad, while 0 and every other value do nothing.
	/// </summary>
	public void FullScreenAdds(int pAddType)
	{
		switch(pAddType)
		{
		case 0:
		break;
		
		case 1:
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads);
		break;
		}
	}
}
