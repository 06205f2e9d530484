using UnityEngine;

/// <summary>
/// One wheel of a car; its model is its child. It is on the ground when it reaches down to y = 0.
/// </summary>
public class RGKCar_Wheel : MonoBehaviour
{
	public float radius = 0.4f;
	public float maxSteeringAngle = 30f;
	internal bool isEnableWheel;
	internal bool onGround = true;

	void FixedUpdate()
	{
		onGround = transform.position.y <= radius + 0.1f;
	}

	public void Reset()
	{
		onGround = transform.position.y <= radius + 0.1f;
	}
}
