using UnityEngine;

/// <summary>
/// The car's engine: CarBase feeds it throttle, brake, steer and handbrake; it reports the speed.
/// </summary>
public class RGKCar_Engine : MonoBehaviour
{
	internal float throttle;
	internal float brake;
	internal float steer;
	internal float handbrake;
	/// <summary>
	/// 1 when stopped, 2 when racing.
	/// </summary>
	internal int CurrentGear = 1;

	public float SpeedAsKM
	{
		get { return rigidbody.velocity.magnitude * 3.6f; }
	}

	public void Reset()
	{
		throttle = brake = steer = handbrake = 0;
	}
}
