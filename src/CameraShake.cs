/*
 * Publishes itself statically, starts disabled, and is re-enabled only when Shake is called.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static CameraShake sinstance;
	public float _ShakeIntensity = 0f;
	public float _ValueShaking = 0.02f;
    
	private CameraShake()
	{
		sinstance = this;
	}

	void Start () 
	{
		enabled = false;
	}
	
	public void Shake()
	{
		enabled = true;
	}
}
