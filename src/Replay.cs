using UnityEngine;

/// <summary>
/// Records the match and plays the last seconds back after a goal.
/// </summary>
public class Replay : Singleton<Replay>
{
	internal bool isReplay;

	public void Init(GameType type) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void StartReplay() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void StopReplay() { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
