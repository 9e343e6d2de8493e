/*
 * Plays the button-click sound, but only if the left mouse button went down during the current
 * frame.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

	public void ButtonClickSound()
	{
		if (Input.GetMouseButtonDown(0))
		{
			SoundHandler.instance.PlayOneShotClip(ePlayClip.ButtonClick); 
		}
	}
}
