/// <summary>
/// Every data table of the game, loaded once on first use.
/// </summary>
public class CSVData
{
	/// <summary>
	/// Creating the instance runs every field initializer below in order, reading each table from
	/// disk. If one read throws, data stays null and the next access tries all of them again.
	/// </summary>
	static CSVData data;

	public static CSVData instance
	{
		get
		{
			if (data == null)
				data = new CSVData();
			return data;
		}
	}

	public CarItemData[] carItemData = CarItemData.LoadData();
	public TyreData[] tyreData = TyreData.LoadData();
	public RocketData[] rocketData = RocketData.LoadData();
	public DecorData[] decorData = DecorData.LoadData();
	public FireData[] fireData = FireData.LoadData();
	public WeaponData[] weaponData = WeaponData.LoadData();
	public InstrumentData[] instrumentData = InstrumentData.LoadData();
	public LuckyWheelData[] luckyWheelData = LuckyWheelData.LoadData();
	public TeamMemberData[] teamMemberData = TeamMemberData.LoadData();
	public PlayerLevelData[] playerLevelData = PlayerLevelData.LoadData();
	public LevelData[] levelData = LevelData.LoadData();
	public ChapterData[] chapterData = ChapterData.LoadData();
	public LevelMissionData[] levelMissionData = LevelMissionData.LoadData();
	/// <summary>
	/// Saved quests hold row indexes into these two tables, so reordering rows changes which quest
	/// a saved slot shows.
	/// </summary>
	public QuestDailyData[] questDailyData = QuestDailyData.LoadData();
	public QuestWeeklyData[] questWeeklyData = QuestWeeklyData.LoadData();

	/// <summary>
	/// The running totals of a player level, from level 0.
	/// </summary>
	public PlayerLevelData GetPlayerLevelData(int level)
	{
		// The level is the row index, so the first data row below the header is level 0; a level
		// past the last row throws IndexOutOfRangeException.
		return playerLevelData[level];
	}
}
