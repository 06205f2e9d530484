using UnityEngine;

/// <summary>
/// Quick play: pick the rules (football, shot balls, death match) and the arena, then play an
/// exhibition of three against three.
/// </summary>
public class QuickPlayWin : WindowBase
{
	static readonly GameType[] rules = { GameType.NormalMatch, GameType.ShotBallsMatch, GameType.Deathmatch };

	internal QuickPlayView gameView;

	protected override void Register()
	{
		gameView = (QuickPlayView)view;
		UIEventListener.Get(gameView.playBt).onClick += OnPlay;
		UIEventListener.Get(gameView.backBt).onClick += OnBack;
	}

	public override void OnEscape()
	{
		OnBack(null);
	}

	void OnBack(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
	}

	void OnPlay(GameObject go)
	{
		GlobalData.gameMode = GameMode.Exhition;
		GlobalData.gameType = rules[gameView.rulesBt.currentSelectedIdx];
		// Arena entries 0 to 3 are pitches 1 to 4; death match is locked to pitch 4.
		GlobalData.PitchIdx = gameView.arenaBt.currentSelectedIdx + 1;
		GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 3;
		Platform.FlurryLogEventMap(FlurryManager.QUICK_PLAY, "rules", GlobalData.gameType.ToString());
		Loading.LoadToGame();
	}
}
