using UnityEngine;

/// <summary>
/// Keeps its object on the target's position.
/// </summary>
public class FollowTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target)
			transform.position = target.position;
	}
}
