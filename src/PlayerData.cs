/// <summary>
/// The player's saved record. Part indexes: wheels, vents and ornaments count from 1 (ornament 0
/// is none); cars, fires and weapons from 0.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public int carID;
	public int wheelID = 1;
	public int ventID = 1;
	public int orID;
	public int fireID;
	public int weaponID;
	public int boostID;

	public int coin;
	public int coinGet;
	public int gem;
	public int gemsGet;
	public int wheelCoin;
	public int luckWheelTimes;

	public int exp;
	public int playerLevel;
	public int maxBP;

	/// <summary>
	/// 0 and 1: the tutorial match; 2: the garage step; 3 and up: past the tutorial's match part.
	/// </summary>
	public int tutorialState;
	public int myTeamIdx;
	public bool[] hasTut = new bool[4];

	public bool[] hasBoughtCar = new bool[8];
	public bool[] hasBoughtWheel = new bool[11];
	public bool[] hasBoughtVent = new bool[11];
	public bool[] hasBoughtOrnament = new bool[11];
	public bool[] hasBoughtFire = new bool[10];
	public bool[] hasBoughtWeapon = new bool[10];
	/// <summary>
	/// One flag per luckywheel.csv row: an item prize already won is not drawn again.
	/// </summary>
	public bool[] HasGetWheelItem = new bool[12];

	/// <summary>
	/// The highest open level and chapter, from 0.
	/// </summary>
	public int currentLevel;
	public int currentChapter;
	public int lastFirstPlayLevel;
	/// <summary>
	/// Star bits of each level: bit 0 for the win, bits 1 and 2 for its missions.
	/// </summary>
	public int[] levelStar = new int[50];
	public int[] chapterStar = new int[10];
	public bool[] hasGetChapterBox = new bool[10];

	public int cup1;
	public int cup2;
	/// <summary>
	/// Games played in the normal and the death cup; -1 is a cup not drawn yet.
	/// </summary>
	public int cup1State = -1;
	public int cup2State = -1;
	public bool hasGetReward1;
	public bool hasGetReward2;
	public MatchInfo[] normalMatchCup = new MatchInfo[7];
	public MatchInfo[] deathCup = new MatchInfo[7];

	/// <summary>
	/// Rows of the quest tables given to the player, the progress of each, and whether its reward
	/// was claimed.
	/// </summary>
	public int[] dailyQuestType = new int[3];
	public int[] dailyQuestNum = new int[3];
	public bool[] dailyQuestGot = new bool[3];
	public int[] weeklyQuestType = new int[3];
	public int[] weeklyQuestNum = new int[3];
	public bool[] weeklyQuestGot = new bool[3];
	/// <summary>
	/// The day the daily quests were given and the Monday of the weekly ones' week (yyyy-MM-dd).
	/// </summary>
	public string dailyQuestDate = "";
	public string weeklyQuestDate = "";
}
