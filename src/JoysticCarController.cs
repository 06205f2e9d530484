using UnityEngine;

/// <summary>
/// The player's car, driven by the match's joystick.
/// </summary>
public class JoysticCarController : CarBase
{
	internal JoystickController joystic;
}
