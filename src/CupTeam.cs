using UnityEngine;

/// <summary>
/// One team's slot of the cup bracket.
/// </summary>
public class CupTeam : MonoBehaviour
{
	public void ShowTeam(int idx) { throw new System.NotImplementedException("owed to issue 12, league and cups"); }
	public void Hide() { throw new System.NotImplementedException("owed to issue 12, league and cups"); }
}
