using UnityEngine;

/// <summary>
/// One day's slot of the seven-day bonus: wheel coins (itemNum[0]) and screws or gems
/// (itemNum[1], shown by uiSprite[0] luoshi or uiSprite[1] zhuanshi), and whether it is claimed.
/// </summary>
public class DailyItem : MonoBehaviour
{
	// Days 1 to 7: wheel coins, whether the second reward is gems (else screws), and its amount
	// in the first week and in the weeks after.
	static readonly int[] wheelCoins = { 1, 1, 1, 1, 1, 1, 2 };
	static readonly bool[] givesGems = { false, false, true, false, false, true, true };
	static readonly int[] firstWeekAmount = { 1000, 1000, 10, 1500, 1500, 20, 30 };
	static readonly int[] laterAmount = { 500, 500, 5, 800, 800, 10, 15 };

	public UILabel[] itemNum;
	public UISprite[] uiSprite;
	public GameObject claimedMark;

	private int dayIdx;
	private int amount;

	/// <summary>
	/// day runs from 1 to 7.
	/// </summary>
	public void SetState(int day, bool claimed, bool firstWeek)
	{
		dayIdx = day - 1;
		amount = firstWeek ? firstWeekAmount[dayIdx] : laterAmount[dayIdx];
		itemNum[0].text = "x" + wheelCoins[dayIdx];
		itemNum[1].text = "x" + amount;
		uiSprite[0].spriteName = "luoshi";
		uiSprite[1].spriteName = "zhuanshi";
		uiSprite[0].enabled = !givesGems[dayIdx];
		uiSprite[1].enabled = givesGems[dayIdx];
		claimedMark.SetActiveRecursively(claimed);
	}

	public void Claim()
	{
		GameDataManager gdm = Singleton<GameDataManager>.Instance;
		gdm.playerData.wheelCoin += wheelCoins[dayIdx];
		if (givesGems[dayIdx])
			gdm.GemNum += amount;
		else
			gdm.CoinNum += amount;
		claimedMark.SetActiveRecursively(true);
	}
}
