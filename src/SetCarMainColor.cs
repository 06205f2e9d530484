using UnityEngine;

/// <summary>
/// The car body's own colour, shown once the car is bought and grey before.
/// </summary>
public class SetCarMainColor : MonoBehaviour
{
	public Color mainColor = Color.white;

	public void EnableCarColor(bool enable)
	{
		renderer.material.color = enable ? mainColor : Color.gray;
	}
}
