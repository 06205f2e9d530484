using UnityEngine;

/// <summary>
/// Turns the menu's car on its stand once started.
/// </summary>
public class CarRotation : MonoBehaviour
{
	public float speed = 20f;
	private bool isRotating;

	public void StartRotation()
	{
		isRotating = true;
	}

	void Update()
	{
		if (isRotating)
			transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
	}
}
