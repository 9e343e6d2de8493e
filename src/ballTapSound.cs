/*
 * Plays the ball tap one-shot through SoundHandler, passing 0.3.
 */
using UnityEngine;

public class ballTapSound : MonoBehaviour 
{

	public void TapSound () 
	{
		SoundHandler.instance.PlayOneShotClipBallTap (0.3f);
	}
}
