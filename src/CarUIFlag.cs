using UnityEngine;

/// <summary>
/// The name and health flags over the cars, and the flag over the target ball.
/// </summary>
public class CarUIFlag : MonoBehaviour
{
	public Ref UseFlag(Transform car, TeamColor color, float offsetY, string name) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void SetVisible(Transform car, bool visible) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void UseTargetFlag(Transform target, float offsetY) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void HideTargetFlag() { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
