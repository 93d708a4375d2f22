using UnityEngine;

/// <summary>
/// The gamepad, read from Input when asked: the left stick, the d-pad (arrow keys) and two face
/// buttons, all as held state. With no gamepad connected the controls are "touch".
/// </summary>
public class eInput {

	public static string controlType {
		get { return Input.GetJoystickNames().Length==0 ? "touch" : "gamepad"; }
	}

	public static float leftJoyX { get { return Input.GetAxis("Horizontal"); } }
	public static float leftJoyY { get { return Input.GetAxis("Vertical"); } }

	public static bool leftPadLeft { get { return Input.GetKey(KeyCode.LeftArrow); } }
	public static bool leftPadRight { get { return Input.GetKey(KeyCode.RightArrow); } }
	public static bool leftPadUp { get { return Input.GetKey(KeyCode.UpArrow); } }
	public static bool leftPadDown { get { return Input.GetKey(KeyCode.DownArrow); } }

	// The bottom face button boosts, jumps, floats and confirms; the right one pauses.
	public static bool rightPadDown { get { return Input.GetKey(KeyCode.JoystickButton0); } }
	public static bool rightPadRight { get { return Input.GetKey(KeyCode.JoystickButton1); } }
}
