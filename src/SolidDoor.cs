using UnityEngine;

/// <summary>
/// The barrier that closes a goal: raised, the ball bounces off it.
/// </summary>
public class SolidDoor : MonoBehaviour
{
	public void CloseDoor()
	{
		collider.enabled = true;
		renderer.enabled = true;
	}

	public void OpenDoor()
	{
		collider.enabled = false;
		renderer.enabled = false;
	}
}
