using UnityEngine;

/// <summary>
/// Reads input through one interface: first-finger touch when isMobile is set, the mouse otherwise.
/// </summary>
public class Inputs : MonoBehaviour 
{

		/// Determines whether currently playing in the Editor or in the built prototype
	/// Changes isTouchXXX methods to either run in mobile emulated form or for actual
	/// mobile devices
	private static bool isMobile;
	
	/// The number of touches to count, if touch control is set to multi finger
	private static int mytouchCount;

	/// <summary>
	/// Start always selects the touch path and a single-finger count.
	/// </summary>
	void Start(){
		
		isMobile = true;
		mytouchCount = 1;
	}

	
	/// Check if touch started
	/// @return true, if touch started
	public bool isTouchBegan() 
	{
		// if this is a mobile device, return the state of the first
		// finger touch
		if( isMobile ) {
			// check that we only have the number of touches for what
			// we are allowing
			if( Input.touchCount == mytouchCount ) {
				// now check that the first touch began
				if( Input.GetTouch(0).phase == TouchPhase.Began ) {
					return true;
				}
			}
			
			return false;
		} else {
		// otherwise just return the left mouse button clicked
			return Input.GetMouseButtonDown(0);
		}
	}
	
	/// Check if touch ended
	/// @return true, if touch ended
	public bool isTouchEnded() {
		
		// if this is a mobile device, return the state of the first
		// finger touch
		if( isMobile ) {
			// check that we only have the number of touches for what
			// we are allowing
			if( Input.touchCount == mytouchCount ) {
				// now check that the first touch ended
				if( Input.GetTouch(0).phase == TouchPhase.Ended ) {
					return true;
				}
			}
			
			return false;
		} else {
			// otherwise just return the left mouse button released
			return Input.GetMouseButtonUp(0);
		}
	}
	
	/// Check if a touch is currently moving
	/// @return true, if the mouse moves or finger is dragging
	public bool isTouchMoving() {
		
		// if this is a mobile device, return the state of the first
		// finger touch
		if( isMobile ) {
			// check that there is exactly one touch
			if( Input.touchCount == 1 ) {
				// now check that the first touch moved
				if( Input.GetTouch(0).phase == TouchPhase.Moved ) {
					return true;
				}
			}
			
			return false;
		} else {
			// otherwise just return whether the mouse moved
			if ( Input.GetAxis( "Mouse X" ) != 0 || Input.GetAxis( "Mouse Y" ) != 0 ) {
				return true;
			}
			
			return false;
		}
	}
	
	/// Checks if touch is stationary
	/// @return true, if mouse button is down or a finger is touching
	public bool isTouchStationary() {


		// if this is a mobile device, return the state of the first
		// finger touch
		if( isMobile ) {
			// check that there is at least
			// 1 touch in the count
			if( Input.touchCount >= 1) {
				return true;
			}

			return false;
		} else {
			// otherwise just return the left mouse button result
			return Input.GetMouseButton(0);
		}
	}
	
	/// Gets the delta changes in X and Y
	/// @return Mouse delta or Touch delta
	public Vector2 deltaXAndDeltaY () {
		
		Vector2 deltaPos;
		
		//this only applies to the first finger touch so ignoring mytouchCount or the number of touches to look for
		if( isMobile && Input.touchCount > 0 ) {
			deltaPos = new Vector2( Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y);
		} else {
			deltaPos = new Vector2( Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y") );
		}
		
		return deltaPos;
	}


	/// Gets the delta changes in X and Y
	/// @return Mouse delta or Touch delta
	public Vector3 DeltaXYVecotr3 () {
		
		Vector3 deltaPos;
		
		//this only applies to the first finger touch so ignoring mytouchCount or the number of touches to look for
		if( isMobile ) {
			deltaPos = new Vector3( Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y,0);
		} else {
			deltaPos = new Vector3( Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"),0 );
		}
		
		return deltaPos;
	}

	/// Gets the touch position or the mouse position
	/// @return the Mouse or Touch position
	public Vector3 touchPositions () {
		Vector3 touchPos;
		
		if( isMobile && Input.touchCount > 0 ) {
			touchPos = Input.GetTouch(0).position;
		} else {
			touchPos =  Input.mousePosition ;
		}
		
		return touchPos;
	}



	


}
