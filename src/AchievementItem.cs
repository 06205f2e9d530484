using System;
using UnityEngine;

/// <summary>
/// The quests' state as the main menu's cup badge shows it.
/// </summary>
public class AchievementItem : MonoBehaviour
{
	/// <summary>
	/// Gives new daily quests on a new day and new weekly quests in a new week (from Monday), three
	/// different rows of each table, their progress and claims back to nothing.
	/// </summary>
	public static void RefreshQuests(PlayerData p)
	{
		DateTime today = DateTime.Now.Date;
		string day = today.ToString("yyyy-MM-dd");
		string monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd");
		if (p.dailyQuestDate != day)
		{
			p.dailyQuestDate = day;
			Give(p.dailyQuestType, p.dailyQuestNum, p.dailyQuestGot, CSVData.instance.questDailyData.Length);
		}
		if (p.weeklyQuestDate != monday)
		{
			p.weeklyQuestDate = monday;
			Give(p.weeklyQuestType, p.weeklyQuestNum, p.weeklyQuestGot, CSVData.instance.questWeeklyData.Length);
		}
	}

	static void Give(int[] types, int[] nums, bool[] got, int rows)
	{
		int[] order = new int[rows];
		for (int i = 0; i < rows; i++)
			order[i] = i;
		for (int i = 0; i < types.Length; i++)
		{
			int pick = UnityEngine.Random.Range(i, rows);
			int row = order[pick];
			order[pick] = order[i];
			order[i] = row;
			types[i] = row;
			nums[i] = 0;
			got[i] = false;
		}
	}

	/// <summary>
	/// True while a finished quest's reward is not claimed.
	/// </summary>
	public static bool IsAchievementFinished()
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		for (int i = 0; i < p.dailyQuestType.Length; i++)
		{
			if (!p.dailyQuestGot[i] && p.dailyQuestNum[i] >= CSVData.instance.questDailyData[p.dailyQuestType[i]].value)
				return true;
		}
		for (int i = 0; i < p.weeklyQuestType.Length; i++)
		{
			if (!p.weeklyQuestGot[i] && p.weeklyQuestNum[i] >= CSVData.instance.questWeeklyData[p.weeklyQuestType[i]].value)
				return true;
		}
		return false;
	}
}
