using System;
using UnityEngine;

/// <summary>
/// One prize slot of the lucky wheel, showing a row of luckywheel.csv. The row's type is 50001
/// for gems, 50002 for player exp, 50004 for screws, or else the item it gives: a CarItemType
/// name and the item's id as the garage counts it (Wheel5, Or3, Weapon7, CarBody5 ...).
/// </summary>
public class WheelItem : MonoBehaviour
{
	public UISprite icon;
	public UILabel amountLabel;
	public GameObject lightObj;

	internal int row = -1;
	internal int amount;

	/// <summary>
	/// Shows the row's prize with an amount between its bounds, lit for a special amount.
	/// </summary>
	public void Init(int row)
	{
		LuckyWheelData data = CSVData.instance.luckyWheelData[row];
		this.row = row;
		amount = UnityEngine.Random.Range(data.min_amount, data.max_amount + 1);
		icon.spriteName = SpriteName(data.type);
		amountLabel.text = "x" + amount;
		lightObj.SetActiveRecursively(data.light == 1);
	}

	static string SpriteName(string type)
	{
		switch (type)
		{
			case "50001": return "zhuanshi";
			case "50002": return "jingyan";
			case "50004": return "luoshi";
			default: return type;
		}
	}

	/// <summary>
	/// Whether the slot holds a prize: an item already won is no prize.
	/// </summary>
	public bool GetItem()
	{
		return row >= 0 && !Singleton<GameDataManager>.Instance.playerData.HasGetWheelItem[row];
	}

	/// <summary>
	/// Grants the prize and shows it in the reward popup.
	/// </summary>
	public void ShowItem(Reward reward)
	{
		if (!GetItem())
			return;
		GameDataManager gdm = Singleton<GameDataManager>.Instance;
		string type = CSVData.instance.luckyWheelData[row].type;
		bool isThing = false;
		switch (type)
		{
			case "50001":
				gdm.GemNum += amount;
				break;
			case "50002":
				gdm.AddExp(amount);
				break;
			case "50004":
				gdm.CoinNum += amount;
				break;
			default:
				int digits = type.IndexOfAny("0123456789".ToCharArray());
				CarItemType kind = (CarItemType)Enum.Parse(typeof(CarItemType), type.Substring(0, digits));
				GarageWin.Bought(kind)[int.Parse(type.Substring(digits))] = true;
				gdm.playerData.HasGetWheelItem[row] = true;
				gdm.Save();
				isThing = true;
				break;
		}
		reward.ShowReward(isThing, SpriteName(type), "x" + amount);
	}
}
