using UnityEngine;

/// <summary>
/// The coming cup match: its round and the rival; start plays it.
/// </summary>
public class ChampionShipInfoWin : WindowBase
{
	static readonly string[] rounds = { "Quarter-final", "Semi-final", "Final" };

	internal ChampionShipInfoView gameView;

	protected override void Register()
	{
		gameView = (ChampionShipInfoView)view;
		UIEventListener.Get(gameView.startBt).onClick += OnStart;
		UIEventListener.Get(gameView.backBt).onClick += OnBack;
	}

	public override void Show()
	{
		base.Show();
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		int position = ChampionShipWin.type == 0 ? p.cup1State : p.cup2State;
		// Three games make a round: positions 0 to 2, 3 to 5 and 6 to 8.
		gameView.roundLabel.text = rounds[Mathf.Min(position / 3, 2)] + ", game " + (position % 3 + 1);
		gameView.myTeam.ShowTeam(-1);
		gameView.rivalTeam.ShowTeam(Singleton<CarManager>.Instance.GetChampionTeam());
	}

	void OnStart(GameObject go)
	{
		Loading.LoadToGame();
	}

	public override void OnEscape()
	{
		OnBack(null);
	}

	void OnBack(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
	}
}
