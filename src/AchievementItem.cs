using UnityEngine;

/// <summary>
/// The quests' state as the main menu's cup badge shows it.
/// </summary>
public class AchievementItem : MonoBehaviour
{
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
