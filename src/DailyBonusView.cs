/*
 * Holds the daily bonus widgets and lazily finds the Reward popup under rewardItem's first child,
 * caching it.
 */
using UnityEngine;

public class DailyBonusView : WindowView
{
    public GameObject closeBt;

    public DailyItem[] dailyItems;
    public GameObject claimBt;

    Reward reward;
    public Transform rewardItem;

    public Reward GetRewardWin()
    {
        if (reward != null)
            return reward;

        reward = rewardItem.GetChild(0).GetComponent<Reward>();
        return reward;
    }

    public override void Show()
    {
        base.Show();
        // On the first Show the popup is only looked up, not hidden.
        if (reward)
            reward.gameObject.SetActiveRecursively(false);
        else
            GetRewardWin();
    }
}
