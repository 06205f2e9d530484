using UnityEngine;

/// <summary>
/// The car's engine: CarBase feeds it throttle, brake, steer and handbrake. In gear 2 with a wheel
/// on the ground, throttle accelerates the car along its forward up to EngineData.LimitSpeedTo,
/// brake slows it and then backs it up, and the tyres hold it from sliding sideways. Steered front
/// wheels pull the nose of a car that its throttle pushes against something that holds it.
/// </summary>
public class RGKCar_Engine : MonoBehaviour
{
	public float acceleration = 12f;
	public float braking = 20f;
	public float grip = 0.2f;
	/// <summary>
	/// Yaw in rad/s at full steer of a car held still under throttle.
	/// </summary>
	public float turnWhenHeld = 3f;
	private float heldTime;

	internal float throttle;
	internal float brake;
	internal float steer;
	internal float handbrake;
	/// <summary>
	/// 1 when stopped, 2 when racing.
	/// </summary>
	internal int CurrentGear = 1;

	private RGKCar_Setup setup;
	private Rigidbody mRigidbody;

	void Awake()
	{
		setup = GetComponent<RGKCar_Setup>();
		mRigidbody = rigidbody;
	}

	public float SpeedAsKM
	{
		get { return rigidbody.velocity.magnitude * 3.6f; }
	}

	public void Reset()
	{
		throttle = brake = steer = handbrake = 0;
	}

	void FixedUpdate()
	{
		if (CurrentGear < 2 || !OnGround())
			return;
		Vector3 forward = transform.forward;
		Vector3 velocity = mRigidbody.velocity;
		float speed = Vector3.Dot(velocity, forward);
		float limit = setup.EngineData.LimitSpeedTo / 3.6f;
		// Braking takes over from the throttle.
		if (throttle > 0 && brake <= 0 && speed < limit * throttle)
			mRigidbody.AddForce(forward * (acceleration * throttle), ForceMode.Acceleration);
		if (brake > 0)
		{
			if (speed > 0.5f)
				mRigidbody.AddForce(-forward * (braking * brake), ForceMode.Acceleration);
			else if (speed > -limit * 0.5f)
				mRigidbody.AddForce(-forward * (acceleration * 0.5f * brake), ForceMode.Acceleration);
		}
		heldTime = throttle > 0 && brake <= 0 && velocity.sqrMagnitude < 1f ? heldTime + Time.fixedDeltaTime : 0;
		if (heldTime > 0.2f && steer != 0)
		{
			Vector3 spin = mRigidbody.angularVelocity;
			spin.y = steer * turnWhenHeld;
			mRigidbody.angularVelocity = spin;
		}
		Vector3 side = transform.right;
		mRigidbody.AddForce(-side * (Vector3.Dot(velocity, side) * grip), ForceMode.VelocityChange);
	}

	bool OnGround()
	{
		for (int i = 0; i < setup.Wheels.Length; i++)
		{
			if (setup.Wheels[i].onGround)
				return true;
		}
		return false;
	}
}
