using UnityEngine;

/// <summary>
/// The match result: who won, each car's row with the MVP, and the screws and exp the player
/// earned, added to the save.
/// </summary>
public class ResultWin : WindowBase
{
	internal static bool win;
	internal static bool isMyMVP;
	/// <summary>
	/// The screws this match earned the player.
	/// </summary>
	internal int Reward;

	internal ResultWinView gameView;

	/// <summary>
	/// Blue, the player's team, wins with more points; a draw is no win.
	/// </summary>
	public static bool IsWin()
	{
		GameSession session = GameManager.instance.gameSession;
		win = session.blueScores > session.redScores;
		return win;
	}

	protected override void Register()
	{
		gameView = (ResultWinView)view;
		UIEventListener.Get(gameView.nextBt).onClick += Next;
	}

	public override void Show()
	{
		base.Show();
		IsWin();
		GameSession session = GameManager.instance.gameSession;
		gameView.titleLabel.text = win ? "你赢了" : "你输了";
		gameView.scoresLabel.text = session.blueScores + " : " + session.redScores;

		CarManager cars = Singleton<CarManager>.Instance;
		CarBase[] all = new CarBase[cars.blueTeamC.Length + cars.redTeamC.Length];
		cars.blueTeamC.CopyTo(all, 0);
		cars.redTeamC.CopyTo(all, cars.blueTeamC.Length);
		int mvp = 0;
		for (int i = 0; i < all.Length && i < gameView.rows.Length; i++)
		{
			CarData data = all[i].carData;
			gameView.rows[i].SetData(all[i].name, data.GetScore(), data.goal, data.crash, data.damage);
			if (data.GetScore() > all[mvp].carData.GetScore())
				mvp = i;
		}
		gameView.rows[mvp].SetMvp();
		isMyMVP = all[mvp] == cars.playerController;

		// A win pays more, and so does the player's own score; the player level's bonus adds its share.
		Reward = (win ? 500 : 200) + cars.playerController.carData.GetScore() / 20;
		Reward += (int)(Reward * cars.playerLevelData.GetCoinGet() / 100);
		int exp = win ? 3 : 1;
		GameDataManager gdm = Singleton<GameDataManager>.Instance;
		gdm.CoinNum += Reward;
		gdm.AddExp(exp);
		gdm.Save();
		gameView.rewardLabel.text = "+" + Reward;
		gameView.expLabel.text = "+" + exp + " EXP";
		if (TutorialManager.isInTut)
			Singleton<TutorialManager>.Instance.AfterCloseRate();
	}

	/// <summary>
	/// Story mode goes on to the level result, a cup back to its bracket, quick play to the menu.
	/// </summary>
	void Next(GameObject go)
	{
		if (GlobalData.gameMode == GameMode.Story)
		{
			Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.LevelResultWin);
			return;
		}
		if (GlobalData.gameMode == GameMode.Champion)
		{
			ChampionShipWin.FinishedMatch(win);
			UIScene.nextWin = WindowName.ChampionShipWin;
		}
		else
		{
			UIScene.nextWin = WindowName.MainWin;
		}
		Loading.LoadToUI();
	}
}
