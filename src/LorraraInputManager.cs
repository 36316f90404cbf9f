using UnityEngine;

using InControl;

/// <summary>
/// Merges InControl devices, keyboard axes and the mouse into one set of values. Press states use 0
/// = released, 1 = pressed but not yet read, and 2 = read and still held, so each Get call reports
/// a press only once.
/// </summary>
[System.Serializable]
/// Handles the input for the game. It detects all input devices automatically.
public class LorraraInputManager : MonoBehaviour
{
	/// Instance of the class.
	[System.NonSerialized]
	public static LorraraInputManager instance;
	
	/// X Axis of the right stick.
	private float RStickX;
	/// Y Axis of the right stick.
	private float RStickY;
	/// X Axis of the left stick.
	private float LStickX;
	/// Y Axis of the left stick.
	private float LStickY;
	/// X Axis of the d-pad
	private float DPadX;
	/// Y Axis of the d-pad
	private float DPadY;
	
	/// Input state of the circle button.
	private float B_O;
	/// Input state of the x button.
	private float B_A;
	/// Input state of the square button.
	private float B_U;
	/// Input state of the triangle button.
	private float B_Y;
	/// Input state of the system button.
	private float B_SYS;
	
	/// Input state of the start button.
	private float B_START;
	/// Input state of the right bumper button.
	private float B_RB;
	/// Input state of the left bumper button.
	private float B_LB;
	
	/// Input state of the right trigger button.
	private float B_RT;
	/// Input state of the left trigger button.
	private float B_LT;
	
	/// State of the right X press.
	private int R_X_Press;
	/// State of the right Y press.
	private int R_Y_Press;
	/// State of the left X press.
	private int L_X_Press;
	/// State of the left Y press.
	private int L_Y_Press;
	/// State of the d-pad X press.
	private int D_X_Press;
	/// State of the d-pad Y press.
	private int D_Y_Press;
	/// State of the circle button press.
	private int B_O_Press;
	/// State of the x button press.
	private int B_A_Press;
	/// State of the square button press.
	private int B_U_Press;
	/// State of the triangle button press.
	private int B_Y_Press;
	/// State of the system button press.
	private int B_SYS_Press;
	/// State of the right bumper button press.
	private int B_RB_Press;
	/// State of the left bumper button press.
	private int B_LB_Press;
	/// State of the right trigger button press.
	private int B_RT_Press;
	/// State of the left trigger button press.
	private int B_LT_Press;
	
	/// Debug state.
	private bool bDebug;
	
	/// Cursor texture if on.
	public Texture2D cursorOn;
	/// Cursor texture if off.
	public Texture2D cursorOff;
	
	/// Called on start up.
	public virtual void Start () {
		// instance is set in Start, so getInstance returns null to callers that run before it.
		instance = this;
		CursorOff ();
	}

	/// Called when made active.
	public virtual void Awake () {
		// Kept across scene loads, so press states carry over between scenes.
		GameObject.DontDestroyOnLoad (gameObject);
	}
	
	/// Called when destroyed.
	public virtual void OnDestroy () {
	}

	/// Called when the system button is released.
	public virtual void OuyaMenuButtonUp () {
		// Update only adds to B_SYS and never resets it. It stays set until the release branch
		// below clears it.
		B_SYS = 1;
		Debug.Log ("system up");
	}
	
	/// A static reference for the class.
	/// @return A lorrara input manager.
	public static LorraraInputManager getInstance () {
		return LorraraInputManager.instance;
	}
	
	/// Turns the cursor graphic on.
	public virtual void CursorOn () {
		// (13, 5) is the click hotspot in pixels within the cursor texture.
		Cursor.SetCursor (cursorOn, new Vector2 (13, 5), CursorMode.Auto);
	}

	/// Turns the cursor graphic off.
	public virtual void CursorOff () {
		Cursor.SetCursor (cursorOff, new Vector2 (13, 5), CursorMode.Auto);
	}

	/// Called once per frame.
	public virtual void Update () {
		CursorOff ();

		InputDevice tDsInput = InputManager.ActiveDevice;
		float tAnalogX = tDsInput.LeftStick.X;
		float tAnalogY = tDsInput.LeftStick.Y;
		// Dead zone: stick values under 0.1 are treated as 0.
		if(Mathf.Abs(tAnalogX)<0.1f) tAnalogX = 0;
		if(Mathf.Abs(tAnalogY)<0.1f) tAnalogY = 0;

		// Keyboard, axis and pad input are summed and then normalised, so diagonals and combined
		// inputs have length 1. A zero vector stays zero.
		LStickX = Input.GetAxis("KeyHorizontal") + Input.GetAxis("Horizontal") + tAnalogX;
		LStickY = Input.GetAxis("KeyVertical") + Input.GetAxis("Vertical") + tAnalogY;
		Vector2 tCursorCoords = new Vector2(LStickX, LStickY);
		tCursorCoords.Normalize();
		LStickX = tCursorCoords.x;
		LStickY = tCursorCoords.y;

		tAnalogX = tDsInput.RightStick.X;
		tAnalogY = tDsInput.RightStick.Y;

		RStickX = tAnalogX;
		RStickY = tAnalogY;
		DPadX = tDsInput.DPad.X;
		DPadY = tDsInput.DPad.Y;

		B_RB = tDsInput.RightBumper.State ? 1 :0;
		B_LB = tDsInput.LeftBumper.State ? 1 :0;
		// A trigger counts as pressed above half travel.
		B_RT = tDsInput.RightTrigger.Value > 0.5f ? 1 : 0;
		B_LT = tDsInput.LeftTrigger.Value > 0.5f ? 1 : 0;
		B_O = tDsInput.Action1.State ? 1 : 0;
		B_A = tDsInput.Action2.State ? 1 : 0;
		B_Y = tDsInput.Action4.State ? 1 : 0;
		B_U = tDsInput.Action3.State ? 1 : 0;

		// Three controls are summed, so B_START can reach 3. Only the 0.5 threshold matters.
		B_START = (tDsInput.GetControl(InputControlType.Menu).State ? 1 : 0) + (tDsInput.GetControl(InputControlType.Start).State ? 1 : 0) + (tDsInput.GetControl(InputControlType.System).State ? 1 : 0);
		
		B_RB += Input.GetAxis("KeyHyperattack");
		B_LB += Input.GetAxis("KeyHyperdefense");

		B_O += Input.GetAxis("KeyHyperattack") + Input.GetAxis("Submit");
		// Escape feeds both B_A and B_SYS.
		B_A += Input.GetAxis("KeyHyperdefense") + (Input.GetKeyDown(KeyCode.Escape) ? 1 : 0);
		B_U += Input.GetAxis("KEY_U");
		B_Y += Input.GetAxis("KEY_Y");
		B_SYS += Input.GetAxis("KEY_SYS") + (Input.GetKeyDown(KeyCode.Escape) ? 1 : 0);
	
		// mouse cursor
		if(Input.GetMouseButton (0)) {
			// While mouse button 0 is held, the mouse direction replaces the right stick. This
			// throws if no object is tagged MainCamera.
			GameObject tCameraObj = GameObject.FindGameObjectsWithTag("MainCamera")[0];
			GameObject[] tPlayerObj = GameObject.FindGameObjectsWithTag("Player");
			if(tPlayerObj.Length > 0)
			{
				GameObject tPlayer = tPlayerObj[0];
				Vector3 tPosition = Input.mousePosition;
				// Offset from screen centre, shifted by the camera-player distance times 30. For
				// example, a camera 1 unit right of the player adds 30.
				tPosition.x = tPosition.x - Screen.width/2+ (tCameraObj.transform.position.x-tPlayer.transform.position.x)*30;
				tPosition.y = tPosition.y - Screen.height/2+ (tCameraObj.transform.position.z-tPlayer.transform.position.z)*30;
				// Only the direction is kept; the length is normalised to 1.
				tPosition = tPosition.normalized;
				
				RStickX = tPosition.x;
				RStickY = tPosition.y;
			}
		}
		
		// Threshold 0.5. An axis enters state 1 above it and returns to 0 below it only after the
		// press was read (state 2). An unread press stays at 1 even after release.
		if(L_X_Press == 0 && Mathf.Abs(LStickX) > 0.5f) L_X_Press = 1;
		if(L_X_Press == 2 && Mathf.Abs(LStickX) < 0.5f) L_X_Press = 0;
		if(L_Y_Press == 0 && Mathf.Abs(LStickY) > 0.5f) L_Y_Press = 1;
		if(L_Y_Press == 2 && Mathf.Abs(LStickY) < 0.5f) L_Y_Press = 0;
		if(R_X_Press == 0 && Mathf.Abs(RStickX) > 0.5f) R_X_Press = 1;
		if(R_X_Press == 2 && Mathf.Abs(RStickX) < 0.5f) R_X_Press = 0;
		if(R_Y_Press == 0 && Mathf.Abs(RStickY) > 0.5f) R_Y_Press = 1;
		if(R_Y_Press == 2 && Mathf.Abs(RStickY) < 0.5f) R_Y_Press = 0;
		if(D_X_Press == 0 && Mathf.Abs(DPadX) > 0.5f) D_X_Press = 1;
		if(D_X_Press == 2 && Mathf.Abs(DPadX) < 0.5f) D_X_Press = 0;
		if(D_Y_Press == 0 && Mathf.Abs(DPadY) > 0.5f) D_Y_Press = 1;
		if(D_Y_Press == 2 && Mathf.Abs(DPadY) < 0.5f) D_Y_Press = 0;
		
		if(B_O_Press == 0 && B_O > 0.5f) B_O_Press = 1;
		if(B_O_Press == 2 && B_O < 0.5f) B_O_Press = 0;
		if(B_A_Press == 0 && B_A > 0.5f) B_A_Press = 1;
		if(B_A_Press == 2 && B_A < 0.5f) B_A_Press = 0;
		if(B_U_Press == 0 && B_U > 0.5f) B_U_Press = 1;
		if(B_U_Press == 2 && B_U < 0.5f) B_U_Press = 0;
		if(B_Y_Press == 0 && B_Y > 0.5f) B_Y_Press = 1;
		if(B_Y_Press == 2 && B_Y < 0.5f) B_Y_Press = 0;
		if(B_RB_Press == 0 && B_RB > 0.5f) B_RB_Press = 1;
		if(B_RB_Press == 2 && B_RB < 0.5f) B_RB_Press = 0;
		if(B_LB_Press == 0 && B_LB > 0.5f) B_LB_Press = 1;
		// The left bumper returns to 0 from state 1 or 2 on release, so an unread press is
		// dropped, unlike the other buttons.
		if(B_LB_Press >= 1 && B_LB < 0.5f) B_LB_Press = 0;
		if(B_RT_Press == 0 && B_RT > 0.5f) B_RT_Press = 1;
		if(B_RT_Press == 2 && B_RT < 0.5f) B_RT_Press = 0;
		if(B_LT_Press == 0 && B_LT > 0.5f) B_LT_Press = 1;
		if(B_LT_Press == 2 && B_LT < 0.5f) B_LT_Press = 0;
		
		// The system button triggers on either B_SYS or any start-type control.
		if(B_SYS_Press == 0 && (B_SYS > 0.5f || B_START > 0.5f)) {
			B_SYS_Press = 1;
		} else {
			// Re-arms only when B_START and the system key drop below 0.5, and clears B_SYS at the
			// same time.
			if(B_SYS_Press == 2 && B_START < 0.5f && Input.GetAxis("KEY_SYS") < 0.5f) {
				B_SYS_Press = 0;
				B_SYS = 0;
			}
		}
		
		bDebug = true;
	}
	
	/// Reset some values.
	public virtual void Reset () {
		// Clearing every press state makes inputs that are still held count as new presses on the
		// next Update.
		R_X_Press = 0;
		R_Y_Press = 0;
		L_X_Press = 0;
		L_Y_Press = 0;
		D_X_Press = 0;
		D_Y_Press = 0;
		B_O_Press = 0;
		B_A_Press = 0;
		B_U_Press = 0;
		B_Y_Press = 0;
		B_SYS_Press = 0;
		B_RB_Press = 0;
		B_LB_Press = 0;
		B_RT_Press = 0;
		B_LT_Press = 0;
	}
	
	/// Returns the x axis of the d-pad.
	/// @return int The x value.
	public virtual int GetDX () {
		// Returns the direction sign once per press. It returns 0 while held, or if the axis is
		// exactly zero.
		if(D_X_Press == 1) {
			D_X_Press = 2;
			if(DPadX > 0) {
				return 1;
			} else if (DPadX < 0) {
				return -1;
			}
		}
		return 0;
	}
	
	/// Returns the y axis of the d-pad.
	/// @return int The y value.
	public virtual int GetDY () {
		if(D_Y_Press == 1) {
			D_Y_Press = 2;
			if(DPadY > 0) {
				return 1;
			} else if (DPadY < 0) {
				return -1;
			}
		}
		return 0;
	}
	
	/// Returns the x axis of the left stick.
	/// @return int The x value.
	public virtual int GetLX () {
		if(L_X_Press == 1) {
			L_X_Press = 2;
			if(LStickX > 0) {
				return 1;
			} else if (LStickX < 0) {
				return -1;
			}
		}
		return 0;
	}
	
	/// Returns the y axis of the left stick.
	/// @return int The y value.
	public virtual int GetLY () {
		if(L_Y_Press == 1) {
			L_Y_Press = 2;
			if(LStickY > 0) {
				return 1;
			} else if (LStickY < 0) {
				return -1;
			}
		}
		return 0;
	}
	
	/// Returns the x axis of the right stick.
	/// @return int The x value.
	public virtual int GetRX () {
		if(R_X_Press == 1) {
			R_X_Press = 2;
			if(RStickX > 0) {
				return 1;
			} else if (RStickX < 0) {
				return -1;
			}
		}
		return 0;
	}
	
	/// Returns the y axis of the right stick.
	/// @return int The y value.
	public virtual int GetRY () {
		if(R_Y_Press == 1) {
			R_Y_Press = 2;
			if(RStickY > 0) {
				return 1;
			} else if (RStickY < 0) {
				return -1;
			}
		}
		return 0;
	}
	
	/// Returns the circle button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonO () {
		if(B_O_Press == 1) {
			B_O_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the x button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonA () {
		if(B_A_Press == 1) {
			B_A_Press = 2;
			return true;
		}
		return false;
	}

	/// Returns the square button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonU () {
		if(B_U_Press == 1) {
			B_U_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the triangle button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonY () {
		if(B_Y_Press == 1) {
			B_Y_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the right bumper button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonRB () {
		if(B_RB_Press == 1) {
			B_RB_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the left bumper button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonLB () {
		if(B_LB_Press == 1) {
			B_LB_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the left bumper button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonDownLB () {
		// Does not consume the press: returns true in state 1 or 2, for checking held input.
		if (B_LB_Press > 0)
			return true;
		else
			return false;
	}
	
	/// Returns the left trigger button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonDownLT () {
		if (B_LT_Press > 0)
			return true;
		else
			return false;
	}
	
	/// Returns the right trigger button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonRT () {
		if(B_RT_Press == 1) {
			B_RT_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the left trigger button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonLT () {
		if(B_LT_Press == 1) {
			B_LT_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the system button input state.
	/// @return bool Is pressed?
	public virtual bool GetButtonSYS () {
		if(B_SYS_Press == 1) {
			B_SYS_Press = 2;
			return true;
		}
		return false;
	}
	
	/// Returns the x axis of the right stick.
	/// @return float The value.
	public virtual float GetRStickX () {
		return RStickX;
	}

	/// Returns the y axis of the right stick.
	/// @return float The value.
	public virtual float GetRStickY () {
		return RStickY;
	}
	
	/// Returns the x axis of the left stick.
	/// @return float The value.
	public virtual float GetLStickX () {
		// Adds the D-pad to the normalised stick, so the result can exceed 1 in magnitude.
		return LStickX + DPadX;
	}

	/// Returns the y axis of the left stick.
	/// @return float The value.
	public virtual float GetLStickY () {
		return LStickY + DPadY;
	}
}
