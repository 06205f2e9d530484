using UnityEngine;

/// <summary>
/// The quests' state as the main menu's cup badge shows it.
/// </summary>
public class AchievementItem : MonoBehaviour
{
	public static bool IsAchievementFinished() { throw new System.NotImplementedException("owed to issue 14, quests"); }
}
