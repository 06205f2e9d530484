/*
 * Points the object toward a target, keeping the angles inside a damped range.
 */
using UnityEngine;

public class LookAtBall : MonoBehaviour {
	public Transform target;
	
	private void Update () {
		transform.LookAt(target);
		Vector3 angle = transform.eulerAngles;
		angle.z = 0;
		// Yaw clamped to 210..330 is halved around 270, giving 240..300 (330 becomes 300), and
		// pitch likewise ends in 30..50.
		angle.y = Mathf.Clamp(angle.y, 210, 330);
		angle.y = 270 + (angle.y - 270) * 0.5f;
		angle.x = Mathf.Clamp(angle.x, 20, 60);
		angle.x = 40 + (angle.x - 40) * 0.5f;
		transform.eulerAngles = angle;
	}
}
