/// <summary>
/// One series of a cup bracket: the two teams (-1 is the player) and their wins, best of three.
/// </summary>
[System.Serializable]
public class MatchInfo
{
	public int teamIdx1;
	public int teamIdx2;
	public int score1;
	public int score2;
}
