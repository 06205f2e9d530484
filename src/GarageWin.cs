using UnityEngine;

/// <summary>
/// The garage: preview, buy and equip cars and parts.
/// </summary>
public class GarageWin : WindowBase
{
	internal static bool isShowBoost;

	public void ChangeItem(bool left) { throw new System.NotImplementedException("owed to issue 5, the garage"); }
	public void ShowBuy(int unit, int cost) { throw new System.NotImplementedException("owed to issue 5, the garage"); }
	public void ShowOwn() { throw new System.NotImplementedException("owed to issue 5, the garage"); }
	public void ShowEquip() { throw new System.NotImplementedException("owed to issue 5, the garage"); }
	public void ShowSelectTabItem() { throw new System.NotImplementedException("owed to issue 5, the garage"); }
	public void ShowSpecialPower() { throw new System.NotImplementedException("owed to issue 5, the garage"); }
	public void ShowWeaponInfo() { throw new System.NotImplementedException("owed to issue 5, the garage"); }
}
