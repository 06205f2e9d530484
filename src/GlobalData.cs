/// <summary>
/// The match setup that windows write before loading the Game scene and the match reads.
/// </summary>
public class GlobalData
{
	public static int level;
	public static GameMode gameMode = GameMode.Exhition;
	public static GameType gameType = GameType.NormalMatch;
	/// <summary>
	/// 1 to 4; 4 is the death arena.
	/// </summary>
	public static int PitchIdx = 1;
	public static AIType AIDifficult = AIType.Mid;
	public static int BlueTeamMember = 3;
	public static int RedTeamMember = 3;

	/// <summary>
	/// Five levels make a chapter.
	/// </summary>
	public static int GetChapterFromLevel()
	{
		return level / 5;
	}
}
