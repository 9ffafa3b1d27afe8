// Stand-in for EasyTouch's joystick event: which stick moved and where it points.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}
