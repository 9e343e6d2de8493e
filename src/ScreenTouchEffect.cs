using UnityEngine;

/// <summary>
/// Holds a target reference only. Update does nothing.
/// </summary>
public class ScreenTouchEffect : MonoBehaviour {

public GameObject _GoToTranform;

	// Update is called once per frame
	void Update () {
	
	}
}
