using UnityEngine;

/// <summary>
/// The cup window: the daily and weekly quests with their progress and claims, and the player's
/// level list. The list's tip shows on the first open.
/// </summary>
public class AchievementWin : WindowBase
{
	internal AchievementView gameView;

	protected override void Register()
	{
		gameView = (AchievementView)view;
		for (int i = 0; i < gameView.dailyItems.Length; i++)
		{
			UIEventListener.Get(gameView.dailyItems[i].getBt).onClick += OnClaim;
			UIEventListener.Get(gameView.weeklyItems[i].getBt).onClick += OnClaim;
		}
		UIEventListener.Get(gameView.closeBt).onClick += OnClose;
	}

	public override void Show()
	{
		base.Show();
		Refresh();
		for (int lv = 0; lv < gameView.levelItems.Length; lv++)
			gameView.levelItems[lv].Init(lv);
		if (!Singleton<GameDataManager>.Instance.playerData.hasTut[0])
			Singleton<TutorialManager>.Instance.ShowTut(0);
	}

	void Refresh()
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		QuestDailyData[] daily = CSVData.instance.questDailyData;
		QuestWeeklyData[] weekly = CSVData.instance.questWeeklyData;
		for (int i = 0; i < gameView.dailyItems.Length; i++)
		{
			QuestDailyData d = daily[p.dailyQuestType[i]];
			ShowQuest(gameView.dailyItems[i], d.content, d.value, d.reward, p.dailyQuestNum[i], p.dailyQuestGot[i]);
			QuestWeeklyData w = weekly[p.weeklyQuestType[i]];
			ShowQuest(gameView.weeklyItems[i], w.content, w.value, w.reward, p.weeklyQuestNum[i], p.weeklyQuestGot[i]);
		}
	}

	/// <summary>
	/// Type 0 shows the reward while the quest runs, 1 the claim button once it is done, 2 that it
	/// was claimed.
	/// </summary>
	void ShowQuest(QuestItem item, string content, int value, int reward, int num, bool got)
	{
		int type = got ? 2 : (num >= value ? 1 : 0);
		item.ShowContent(string.Format(content, value), type, reward, num + "/" + value);
	}

	void OnClaim(GameObject go)
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		for (int i = 0; i < gameView.dailyItems.Length; i++)
		{
			if (go == gameView.dailyItems[i].getBt && !p.dailyQuestGot[i])
			{
				p.dailyQuestGot[i] = true;
				Singleton<GameDataManager>.Instance.CoinNum += gameView.dailyItems[i].num;
			}
			if (go == gameView.weeklyItems[i].getBt && !p.weeklyQuestGot[i])
			{
				p.weeklyQuestGot[i] = true;
				Singleton<GameDataManager>.Instance.CoinNum += gameView.weeklyItems[i].num;
			}
		}
		Singleton<AudioManager>.Instance.Reward();
		Refresh();
	}

	void OnClose(GameObject go)
	{
		Hide();
	}
}
