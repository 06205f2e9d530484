using UnityEngine;

/// <summary>
/// Spins its object around its local axis at rotateSpeed degrees per second.
/// </summary>
public class Rotation : MonoBehaviour
{
	public Vector3 axis = Vector3.forward;
	public float rotateSpeed;

	void Update()
	{
		transform.Rotate(axis * (rotateSpeed * Time.deltaTime));
	}
}
