using UnityEngine;

/// <summary>
/// The player's car: the joystick's direction, seen from the camera, becomes its steer and
/// throttle. The first drag of each hold tells the tutorial.
/// </summary>
public class JoysticCarController : CarBase
{
	internal JoystickController joystic;
	private bool isDragging;

	protected override void DoUpdate()
	{
		Vector2 stick = joystic != null ? joystic.currentNPosition : Vector2.zero;
		if (stick.sqrMagnitude > 0.01f)
		{
			if (!isDragging)
			{
				isDragging = true;
				if (TutorialManager.isInTut)
					Singleton<TutorialManager>.Instance.FinishedMoveJoystic();
			}
			Transform cam = Camera.main.transform;
			Vector3 forward = cam.forward;
			Vector3 right = cam.right;
			forward.y = right.y = 0;
			Vector3 want = forward.normalized * stick.y + right.normalized * stick.x;
			float angle = Vector3.Angle(mTransform.forward, want) * Mathf.Sign(Vector3.Cross(mTransform.forward, want).y);
			steerInput = Mathf.Clamp(angle / 45f, -1, 1);
			throttleInput = Mathf.Min(1, stick.magnitude);
		}
		else
		{
			isDragging = false;
			steerInput = 0;
			throttleInput = 0;
		}
		base.DoUpdate();
	}
}
