using UnityEngine;

public class AchievementWin : WindowBase
{
}
