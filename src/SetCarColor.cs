using UnityEngine;

/// <summary>
/// Paints the car body, as story mode does for its boss cars.
/// </summary>
public class SetCarColor : MonoBehaviour
{
	public void SetColor(float r, float g, float b)
	{
		renderer.material.color = new Color(r, g, b);
	}
}
