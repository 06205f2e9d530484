/*
 * Holds the cup window's widgets, which AchievementWin wires and fills.
 */
using UnityEngine;

public class AchievementView : WindowView
{
	public QuestItem[] dailyItems;
	public QuestItem[] weeklyItems;
	public PlayerLevelItem[] levelItems;
	public GameObject closeBt;
}
