/*
 * Shows the current level's title, its three mission texts and the names of the rival cars from
 * the level, mission and team tables. The buttons open the weapon choice as a popup, load the
 * match, or go back to the level list. SetLevelGloablData copies a level's rules, pitch and team
 * sizes into GlobalData.
 */
using UnityEngine;

/// <summary>
/// A story level before its match: its three missions and the rival team; the weapon choice, and
/// next to play.
/// </summary>
public class StoryModeInfoWin : WindowBase
{
	/// <summary>
	/// level.gametype 0, 1 and 2 pick normal, shot balls and death match.
	/// </summary>
	static readonly GameType[] gameTypes = { GameType.NormalMatch, GameType.ShotBallsMatch, GameType.Deathmatch };

	internal StoryModeInfoView gameView;

	/// <summary>
	/// Puts the level's match into GlobalData: its rules, pitch and team sizes.
	/// </summary>
	public static void SetLevelGloablData(LevelData level)
	{
		GlobalData.gameMode = GameMode.Story;
		GlobalData.gameType = gameTypes[level.gametype];
		GlobalData.PitchIdx = level.pitch;
		GlobalData.BlueTeamMember = level.blue;
		GlobalData.RedTeamMember = level.red;
	}

	protected override void Register()
	{
		gameView = (StoryModeInfoView)view;
		UIEventListener.Get(gameView.nextBt).onClick += OnNext;
		UIEventListener.Get(gameView.selectWeapon).onClick += OnSelectWeapon;
		UIEventListener.Get(gameView.backBt).onClick += OnBack;
	}

	public override void Show()
	{
		base.Show();
		LevelData level = CSVData.instance.levelData[GlobalData.level];
		LevelMissionData[] missions = CSVData.instance.levelMissionData;
		gameView.titleLabel.text = "Level " + (GlobalData.level + 1);
		// The first mission has no value to fill in. Missions 2 and 3 are 1-based rows whose {0}
		// takes v2 or v3; for example, mission2 of 3 reads row 2.
		gameView.missionTxts[0].text = missions[0].mission;
		gameView.missionTxts[1].text = string.Format(missions[level.mission2 - 1].mission, level.v2);
		gameView.missionTxts[2].text = string.Format(missions[level.mission3 - 1].mission, level.v3);
		TeamMemberData[] team = CSVData.instance.teamMemberData;
		string rivals = "";
		int[] npcs = { level.npc1, level.npc2, level.npc3 };
		// Only the first level.red of the three npc ids are named, each a 1-based row of the team
		// table. With red 2, the label lists npc1 and npc2 separated by a comma.
		for (int i = 0; i < level.red; i++)
			rivals += (i > 0 ? ", " : "") + team[npcs[i] - 1].name;
		gameView.rivalLabel.text = rivals;
	}

	void OnSelectWeapon(GameObject go)
	{
		Singleton<UIManager>.Instance.ShowPopWin(WindowName.SelectWeapon, true);
	}

	void OnNext(GameObject go)
	{
		Loading.LoadToGame();
	}

	public override void OnEscape()
	{
		OnBack(null);
	}

	void OnBack(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeLevelWin);
	}
}
