using UnityEngine;

/// <summary>
/// Paints the car body.
/// </summary>
public class SetCarColor : MonoBehaviour
{
	public void SetColor(float r, float g, float b) { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
