/*
 * Registers the player's body, hair, boots and balls with the shared DataHandler so they can be
 * retextured. SetTexture runs first in Start, so it fetches DataHandler._instance itself if the
 * field is still unset.
 */
using UnityEngine;

public class PlayerBallTextureChanging : MonoBehaviour {

public static PlayerBallTextureChanging _instance;
public UnityEngine.Transform _GoPlayerBall;
public UnityEngine.Transform _GoPlayerBody;
public UnityEngine.Transform _GoPlayerHeir;
public UnityEngine.Transform _GoPlayerLeftBoot;
public UnityEngine.Transform _GoPlayerRightBoot;
public UnityEngine.Transform _GoBall;
private DataHandler mDatahandler;
private int iValue;

/// <summary>
/// Stores the most recently constructed instance in the static _instance.
/// </summary>
private PlayerBallTextureChanging()
{
	_instance = this;
}

private void Start () 
	{
	SetTexture();
	mDatahandler = DataHandler._instance;
	}
	public void SetTexture ()
	{
		if(mDatahandler == null)
		{
			mDatahandler = DataHandler._instance;
		}
		
		// The two ball transforms are optional: each is registered only when assigned. Body, hair
		// and both boots are registered unconditionally.
		if(_GoBall)
			mDatahandler.AddBalls(_GoBall);
		if(_GoPlayerBall)
			mDatahandler.AddBalls(_GoPlayerBall);

		mDatahandler.AddBody(_GoPlayerBody.gameObject);
		mDatahandler.AddHair(_GoPlayerHeir.gameObject);
		mDatahandler.AddLeftBoot(_GoPlayerLeftBoot.gameObject);
		mDatahandler.AddRightBoot(_GoPlayerRightBoot.gameObject);
	}
}
