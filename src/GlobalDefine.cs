/// <summary>
/// Enums and small types shared by the game's scripts.
/// </summary>
public class GlobalDefine
{
	public enum VideoAdsRewardType
	{
		None,
		Coin,
		Gem,
		Spin,
		Double
	}
}

public delegate void Void_Int_Delegate(int value);

public enum WindowName
{
	MainWin,
	GarageWin,
	DailyBonusWin,
	LuckyWheelWin,
	SaleWin,
	AchievementWin,
	SettingWin,
	ExitWin,
	QuickPlayWin,
	StoryModeChapterWin,
	StoryModeLevelWin,
	StoryModeInfoWin,
	SelectWeapon,
	LeagueMenuWin,
	ChampionShipWin,
	ChampionShipInfoWin,
	GameWin,
	HalfTimeWin,
	PauseWin,
	ResultWin,
	LevelResultWin
}

/// <summary>
/// The first three follow quick play's rules picker: football, shot balls, death match.
/// </summary>
public enum GameType
{
	NormalMatch,
	Normal = NormalMatch,
	ShotBallsMatch,
	Deathmatch,
	p1,
	p2,
	EditMap
}

public enum GameMode
{
	Exhition,
	Story,
	Champion
}

public enum GameState
{
	Stop,
	Playing
}

/// <summary>
/// Follows GameWinView's uiStateSpriteName, which is indexed by these values.
/// </summary>
public enum GameStateEvent
{
	One,
	Two,
	Three,
	FirstTouch,
	Kill,
	DoubleKill,
	TriKill,
	PanKill,
	UltraKill,
	GodLike,
	Ace,
	Goal,
	Go
}

public enum GameEvent
{
	Game_Start,
	Game_Restart,
	Game_Goal,
	Game_HalfTime,
	Game_StartSecondHalf,
	Game_Over,
	UI_BT_Boost,
	Match_CarDie,
	Match_PlayerCarDie,
	Match_PlayerCarRespawn
}

public enum TeamColor
{
	Red,
	Blue
}

/// <summary>
/// Weapons run from Shield = 3 to TimeStop = 12, in the order of PropsSystem's sprite, weight and
/// box arrays; the speed balls lie below them.
/// </summary>
public enum PropType
{
	NULL,
	None = NULL,
	SpeedBallSmall,
	SpeedBallBig,
	Shield,
	Missile,
	Ice,
	Wave,
	Spike,
	Claw,
	SeekMissile,
	Mine,
	SolidDoor,
	TimeStop
}

/// <summary>
/// The garage's tabs in order; tab 3 is the ornaments.
/// </summary>
public enum CarItemType
{
	CarBody,
	Wheel,
	Vent,
	Or,
	Fire,
	Weapon
}

/// <summary>
/// Follows ShopItem's boardSpriteNames.
/// </summary>
public enum CarItemStatus
{
	NotBuy,
	NoOwn = NotBuy,
	Owned,
	Equiped
}

public enum CarSize
{
	Small,
	Big
}

public enum Quality
{
	Low,
	Medium,
	High
}

public enum StateID
{
	NullStateID,
	AttackPlayer,
	GoalKeeperBasic
}

public enum AIType
{
	Easy,
	Mid,
	Hard,
	Hell
}

public enum AIStatus
{
	Attack,
	GoalKeeper
}

public enum AttackPlayerAction
{
	Wait,
	MoveToBall,
	TryGoal,
	BackKickBall,
	SideKickBall,
	Defense,
	Prepare
}

public enum GoalKeeperAction
{
	Wait,
	Ready,
	MoveToDoor,
	KickBall,
	CurveKickBall,
	SideKickBall,
	HitEnemy
}

public enum CameraFollowType
{
	LookBall,
	SmoothFollow,
	Look,
	Replay
}

public enum CamShakeIntensity
{
	Weak,
	Normal,
	Strong
}

/// <summary>
/// Quest kinds counted by GameDataManager.CheckQuest; 13 and 14 are the screws and gems spent.
/// </summary>
public class QuestType
{
	public const int FinishNormalCup = 1;
	public const int FinishDeathCup = 2;
	public const int TimesOfLuckyWheel = 3;
}
