using UnityEngine;

/// <summary>
/// The match ball.
/// </summary>
public class Ball : MonoBehaviour
{
	public void GameRestart() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void StartGame() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void HitByExplosion(Vector3 pos) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void OnClaw(GameObject owner) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void OnIce() { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
