/*
 * Shows live input readouts on UI texts and toggles. Each frame, Update calls CheckForTouches,
 * which counts active touches and copies the Inputs component's touch phases, delta and position
 * onto the UI. Joystick buttons map to labels, and stick axes go through GetAngle: it measures the
 * stick's angle, folds it into 0 to 360 degrees using the sign field its caller set, and may pass
 * it to MovePlayer, which picks one of eight 45-degree sectors. CanTakeInput limits MovePlayer to
 * one call per half second. A coroutine started in Awake checks joystick names once a second and
 * logs connects and disconnects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InputHandler : MonoBehaviour
{
	/// <summary>
	/// Holds +1 or -1. CheckforJoystickAxis or GetSignValues sets it before each GetAngle call, and
	/// SignedAngle reads it to tell the lower half of the circle from the upper, so it must be set
	/// first.
	/// </summary>
	private float sign;

	public Inputs _Inputs;
	/// <summary>
	/// Holds the last seen controller state, so each connect or disconnect is logged once, on the
	/// change, rather than every second.
	/// </summary>
	private bool connected;

	

	public Text _InformationText;
	
	public Text _ControlText;

	public Text _AccelerationText;

	public Text _DirectionText;

	public Text _DeltaXAndDeltaY;

	public Text _TouchPosition;

	/// <summary>
	/// GetAngle clears this when it calls MovePlayer, and InputDelay sets it again 0.5 seconds
	/// later.
	/// </summary>
	private bool CanTakeInput = true;

	


	public Toggle _TouchBegan;

	public Toggle _TouchEnded;

	public Toggle _TouchMoving;

	public Toggle _TouchStationary;
	
	private IEnumerator CheckForControllers() 
	{
		while(true) 
		{
			string[] controllers = Input.GetJoystickNames();
	
			if(!connected && controllers.Length > 0) 
			{
				connected = true;
				Debug.Log("Connected");
			}
			else if(connected && controllers.Length == 0) 
			{
				connected = false;
				Debug.Log("Disconnected");
			}
	
			// The loop never exits, so the check repeats once a second for as long as the
			// coroutine runs.
			yield return new WaitForSeconds(1);
		}
	}
	
	void Awake()
	{
		StartCoroutine(CheckForControllers());
		// Inputs must be on the same GameObject, because CheckForTouches uses _Inputs on every
		// frame.
		_Inputs = transform.GetComponent<Inputs>();
	}
	
	// Update is called once per frame
	void Update () {
	CheckForTouches();
	}
	
	void CheckforJoystickInputs () {
		// This is an else-if chain, so when several buttons are held only the first match in this
		// order is shown; buttons 14 and 9 together show A.
		if (Input.GetKey(KeyCode.Joystick1Button14)) {
			_InformationText.text = "JoystickButton - 14";
			_ControlText.text = "A";
		} else if (Input.GetKey(KeyCode.Joystick1Button13)) {
			_InformationText.text = "JoystickButton - 13";
			_ControlText.text = "B";
		}else if (Input.GetKey(KeyCode.Joystick1Button15)) {
			_InformationText.text = "JoystickButton - 15";
			_ControlText.text = "X";
		}else if (Input.GetKey(KeyCode.Joystick1Button12)) {
			_InformationText.text = "JoystickButton - 12";
			_ControlText.text = "Y";
		}else if (Input.GetKey(KeyCode.Joystick1Button0)) {
			_InformationText.text = "JoystickButton - 0";
			_ControlText.text = "Pause";
		}else if (Input.GetKey(KeyCode.Joystick1Button4)) {
			_InformationText.text = "JoystickButton - 4";
			_ControlText.text = "D-PAD - 4";
		}else if (Input.GetKey(KeyCode.Joystick1Button5)) {
			_InformationText.text = "JoystickButton - 5";
			_ControlText.text = "D-PAD - 5";
		}else if (Input.GetKey(KeyCode.Joystick1Button6)) {
			_InformationText.text = "JoystickButton - 6";
			_ControlText.text = "D-PAD - 6";
		}else if (Input.GetKey(KeyCode.Joystick1Button7)) {
			_InformationText.text = "JoystickButton - 7";
			_ControlText.text = "D-PAD - 7";
		}else if (Input.GetKey(KeyCode.Joystick1Button8)) {
			_InformationText.text = "JoystickButton - 8";
			_ControlText.text = "L1";
		}else if (Input.GetKey(KeyCode.Joystick1Button9)) {
			_InformationText.text = "JoystickButton - 9";
			_ControlText.text = "R1";
		}else if (Input.GetKey(KeyCode.Joystick1Button10)) {
			_InformationText.text = "JoystickButton - 10";
			_ControlText.text = "L2";
		}else if (Input.GetKey(KeyCode.Joystick1Button11)) {
			_InformationText.text = "JoystickButton - 11";
			_ControlText.text = "R2";
		}
	}
	
	
	void CheckforJoystickAxis  () {
	
		// A 0.2 dead zone picks the label, and horizontal is tested first, so (0.5, 0.5) takes
		// this branch and its vertical test sets sign to 1.
		if (Input.GetAxis("Horizontal") > 0.2f) {
		
			if (Input.GetAxis("Vertical") > 0.2f) {
				_InformationText.text = "Vertical+ Horizontal+";
				sign = 1f;
			} else if (Input.GetAxis("Vertical") < -0.2f) {
				_InformationText.text = "Vertical- Horizontal+";
				sign = -1f;
			}else
			{
				_InformationText.text = "Vertical 0 Horizontal+";
				sign = 1f;
			}
			// GetAngle gets the raw axis values, not the dead-zoned ones, so its own magnitude
			// check decides whether a move fires.
			GetAngle(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
		else if (Input.GetAxis("Horizontal") < -0.2f) {
		
			if (Input.GetAxis("Vertical") > 0.2f) {
				_InformationText.text = "Vertical+ Horizontal-";
				sign = 1f;
			} else if (Input.GetAxis("Vertical") < -0.2f) {
				_InformationText.text = "Vertical- Horizontal-";
				sign = -1f;
			} else
			{
				_InformationText.text = "Vertical 0 Horizontal-";
				sign = 1f;
			}
			GetAngle(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
		
		else if (Input.GetAxis("Vertical") > 0.2f) {
		
			if(Input.GetAxis("Horizontal") > 0.2f) 
			{
				_InformationText.text = "Horizontal+ Vertical-";
				sign = 1f;
			}
			else if(Input.GetAxis("Horizontal") < -0.2f) 
			{
				_InformationText.text = "Horizontal- Vertical-";
				sign = 1f;
			}
			else
			{
				_InformationText.text = "Vertical + Horizontal 0";
				sign = 1f;
			}
			GetAngle(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
		
		else if (Input.GetAxis("Vertical") < -0.2f) {
		
			if(Input.GetAxis("Horizontal") > 0.2f) 
			{
				_InformationText.text = "Horizontal+ Vertical-";
				sign = -1f;
			}
			else if(Input.GetAxis("Horizontal") < -0.2f) 
			{
				_InformationText.text = "Horizontal- Vertical-";
				sign = -1f;
			}
			else
			{
				_InformationText.text = "Vertical - Horizontal 0";
				sign = -1f;
			}
			GetAngle(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
		else
		{
			// Inside the dead zone a move can still fire: (0.2, 0.2) has magnitude 0.28, which
			// passes GetAngle's 0.2 check.
			_InformationText.text = "Vertical 0 Horizontal 0";
			sign = 1f;
			GetAngle(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
	}
	void GetSignValues()
	{
		// Unlike the dead-zoned version, any negative vertical flips the angle. For example, (1,
		// -0.01) gives about 0.57 degrees, which folds to about 359.4, sector 7, MoveRight.
		if(Input.GetAxis("Vertical")>=0)
		{
			sign = 1f;
		}else
		{
			sign = -1f;
		}
		GetAngle(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

	}
	/// <summary>
	/// Angle of (pHorizontal, pVertical) from the +X axis in degrees. Example: (0, 1) gives dot 0, acos 0 is 90
	/// degrees. For (0, 0) the division is 0/0, so the angle text shows NaN, and the magnitude
	/// check keeps it away from MovePlayer.
	/// </summary>
	void GetAngle ( float pHorizontal,float pVertical) {
		
		Vector3 mDirection = new Vector3(pHorizontal, pVertical, 0);
		
		//1,0,0 is the right direction
		Vector3 mRight = Vector3.right;

		float dot = Vector3.Dot(mDirection , mRight); //returns float

		// Dividing by both lengths gives the cosine. Since mRight has length 1, this is x divided
		// by the stick's magnitude.
		dot /= mDirection.magnitude * mRight.magnitude;

		// Acos returns only 0 to 180 degrees, so (0, 1) and (0, -1) would both read 90; sign
		// restores which half the stick is in.
		float mAngle = Mathf.Acos(dot) ;
		
		float mAngleDegrees = mAngle * 180f/Mathf.PI;
	
		float mSignedAngle = SignedAngle(mAngleDegrees);
		_ControlText.text = mSignedAngle.ToString() + " : " + mDirection.magnitude.ToString();
	
		// When the gate is closed, the call only refreshes the angle text until InputDelay reopens
		// it.
		if(CanTakeInput & mDirection.magnitude >= 0.2f)
		{
			CanTakeInput = false;
			MovePlayer(mSignedAngle);

		}

	}
	
	float SignedAngle(float pAngle)
	{
		if(sign > 0f)
		{
			return pAngle;
		}else
		{
			// For example, the stick at (-0.7, -0.7) gives 135 from Acos; sign is -1, so this
			// returns 225.
			pAngle = 360f - pAngle;
			return pAngle;
		}
	
	}
	void AcceleroMeterInput() {
		_AccelerationText.text = "Accel : " + Input.acceleration ;
	
	}

	void MovePlayer (float pAngle) {
			// Truncation picks the sector: 100 degrees gives 2 (MoveUp), and 225 gives 5
			// (MoveDown). Sectors start at 0 degrees, so 44 reads as right and 46 as up.
			int iValue = (int)(pAngle/45); //8 directions 360/8 = 45
		switch (iValue) {
			
		case 0:
			Debug.Log("Move Right" + iValue);
			_DirectionText.text = "MoveRight";
			break;
		case 1:
			Debug.Log("Move Up" + iValue);
			_DirectionText.text = "MoveUp";
			break;
		case 2:
			Debug.Log("Move Up" + iValue);
			_DirectionText.text = "MoveUp";
			break;
		case 3:
			Debug.Log("Move Left" + iValue);
			_DirectionText.text = "MoveLeft";
			break;
		case 4:
			Debug.Log("Move Left" + iValue);
			_DirectionText.text = "MoveLeft";
			break;
		case 5:
			Debug.Log("Move Down" + iValue);
			_DirectionText.text = "MoveDown";
			break;
		case 6:
			Debug.Log("Move Down" + iValue);
			_DirectionText.text = "MoveDown";
			break;
		case 7:
			Debug.Log("Move Right" + iValue);
			_DirectionText.text = "MoveRight";
			break;
			
	}
		
		
		// This runs after every move. Without it, CanTakeInput would stay false and no later move
		// would register.
		StartCoroutine("InputDelay");
	}

	IEnumerator InputDelay () {
		yield return new WaitForSeconds(0.5f) ;
		CanTakeInput = true;
	}

	private void CheckForTouches () {
		int touchCount = 0 ;
		
		foreach( Touch touch in Input.touches ){
			if( touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended){ // counting all the touching finger except those lifting off the screen
				touchCount = touchCount + 1 ;
			}
		}
		if( touchCount > 0 ) { // if there is atleast 1 finger touching the screen
			// The position comes from touch 0, which can be a touch that is ending. When no finger
			// is down, the text keeps its last message.
			_InformationText.text =  "User has "  + touchCount +  " finger(s) touching the screen at " + Input.GetTouch(0).position;
			print("User has " + touchCount +" finger(s) touching the screen");
		}

			// These update every frame regardless of touchCount and follow Inputs' own rules,
			// which require exactly one touch for began, ended and moved.
			_TouchBegan.isOn = _Inputs.isTouchBegan();

			_TouchEnded.isOn = _Inputs.isTouchEnded();

			_TouchMoving.isOn = _Inputs.isTouchMoving();

			_TouchStationary.isOn = _Inputs.isTouchStationary();

			// Appending string.Empty turns the Vector2 into its text form.
			_DeltaXAndDeltaY.text  = _Inputs.deltaXAndDeltaY() + string.Empty;

			_TouchPosition.text = _Inputs.touchPositions() + string.Empty;
	}


}
