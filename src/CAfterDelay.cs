/*
 * Waits the given seconds, passes the stored object to GUIHandler's stop-animation callback, then
 * destroys its own GameObject.
 */
using UnityEngine;

public class CAfterDelay : MonoBehaviour {

	GameObject mScaleObj;

	public void StartNewDelay(GameObject obj, float delay){
		mScaleObj = obj;
		Invoke("CalltheCallBack", delay);
	}

	private void CalltheCallBack()
	{
		GUIHandler._sinstance.ReceivedCallBackToStopAnimation(mScaleObj);
		Destroy(gameObject);
	}
}
