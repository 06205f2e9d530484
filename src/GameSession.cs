using UnityEngine;

/// <summary>
/// The match's clock and scores. A match with halves splits its time in two.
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
	private float halfTime;

	public void InitTime(float matchTime, bool halfMatch)
	{
		isHalf = halfMatch;
		currentHalf = 1;
		halfTime = halfMatch ? matchTime / 2 : matchTime;
		gameTimeLeft = halfTime;
	}

	/// <summary>
	/// Runs the clock; false once the period's time is up.
	/// </summary>
	public bool UpdateTime(float deltaTime)
	{
		gameTimeLeft = Mathf.Max(0, gameTimeLeft - deltaTime);
		if (OnGameTimeChange != null)
			OnGameTimeChange(gameTimeLeft);
		return gameTimeLeft > 0;
	}

	public void StartSecondHalf()
	{
		currentHalf = 2;
		gameTimeLeft = halfTime;
	}

	/// <summary>
	/// A point against color: its door was scored on, or one of its cars was wrecked.
	/// </summary>
	public void AddScores(TeamColor color)
	{
		if (color == TeamColor.Red)
		{
			blueScores++;
			if (OnScoresChange != null)
				OnScoresChange(TeamColor.Blue, blueScores);
		}
		else
		{
			redScores++;
			if (OnScoresChange != null)
				OnScoresChange(TeamColor.Red, redScores);
		}
	}
}
