using UnityEngine;

/// <summary>
/// The barrier that closes a goal.
/// </summary>
public class SolidDoor : MonoBehaviour
{
	public void CloseDoor() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void OpenDoor() { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
