using UnityEngine;

/// <summary>
/// The match's clock, halves and scores.
/// </summary>
public class GameSession : MonoBehaviour
{
	public delegate void TimeDelegate(float timeLeft);
	public delegate void ScoresDelegate(TeamColor color, int scores);

	public TimeDelegate OnGameTimeChange;
	public ScoresDelegate OnScoresChange;
	internal float gameTimeLeft;
	internal bool isHalf;
	internal int currentHalf;
	internal int blueScores;
	internal int redScores;

	public void InitTime(float matchTime, bool halfMatch) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public bool UpdateTime(float deltaTime) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void StartSecondHalf() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void AddScores(TeamColor color) { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
