/*
 * One garage shop tile for a car part. Clicking it previews the part through UIScene and refreshes
 * GarageWin's tab and special-power displays. ShowSelected toggles the child marker, and on
 * selection asks GarageWin for buy, own or equip controls based on the status last given to
 * SetStates. Prices and names come from the CSVData tables. Wheel, vent and ornament tables are
 * read at idx-1, and the other types at idx.
 */
using UnityEngine;
public class ShopItem : MonoBehaviour
{
	public UISprite boardSprite;
	public GameObject[] state;
	public int idx;
	public CarItemType itemType;
	private CarItemStatus cacheStatus;
	private GameObject selectedSprite;
	private GarageWin gw;
	private string[] boardSpriteNames = new string[]
	{
		"biankuang1_hong",
		"biankuang1",
		"biankuang1_lan"
	};
	/// <summary>
	/// NGUI sends OnClick to the object with the collider. This plays the tab sound and then
	/// previews the item.
	/// </summary>
	private void OnClick()
	{
		Debug.Log("!! ShopItem OnClick =================");
		Singleton<AudioManager>.Instance.UI_Tab();
		this.ShowItem();
	}
	public void ShowItem()
	{
		// GarageWin is looked up once and cached. ShowItem and SetButtons share this lookup, so
		// either can run first.
		if (this.gw == null)
		{
			WindowBase windowByName = Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin);
			this.gw = (GarageWin)windowByName;
		}
		switch (this.itemType)
		{
		case CarItemType.CarBody:
			Singleton<UIScene>.Instance.ChangeCar(this.idx);
			break;
		case CarItemType.Wheel:
			Singleton<UIScene>.Instance.ChangeWheel(this.idx);
			break;
		case CarItemType.Vent:
			Singleton<UIScene>.Instance.ChangeVent(this.idx);
			break;
		case CarItemType.Or:
			Singleton<UIScene>.Instance.ChangeOrnament(this.idx);
			break;
		case CarItemType.Fire:
			Singleton<UIScene>.Instance.ChangeFireID(this.idx);
			break;
		case CarItemType.Weapon:
			Singleton<UIScene>.Instance.ChangeWeapID(this.idx);
			// Weapons also refresh the weapon info panel. The other part types only change the
			// preview.
			this.gw.ShowWeaponInfo();
			break;
		}
		// Runs for every type, including one with no matching case.
		this.gw.ShowSelectTabItem();
		this.gw.ShowSpecialPower();
	}
	private void SetButtons()
	{
		if (this.gw == null)
		{
			WindowBase windowByName = Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin);
			this.gw = (GarageWin)windowByName;
		}
		// Uses the status saved by SetStates. A status other than these three leaves GarageWin's
		// buttons unchanged.
		if (this.cacheStatus == CarItemStatus.NoOwn)
		{
			this.ShowBuy();
			return;
		}
		if (this.cacheStatus == CarItemStatus.Owned)
		{
			this.gw.ShowOwn();
			return;
		}
		if (this.cacheStatus == CarItemStatus.Equiped)
		{
			this.gw.ShowEquip();
		}
	}
	public void ShowBuy()
	{
		Debug.Log("!! ShopItem ShowBuy ========" + this.itemType);
		// A type with no case passes 0 and 0 to GarageWin.ShowBuy.
		int unit = 0;
		int cost = 0;
		switch (this.itemType)
		{
		case CarItemType.CarBody:
		{
			CarItemData carItemData = CSVData.instance.carItemData[this.idx];
			unit = carItemData.unit;
			cost = carItemData.cost;
			break;
		}
		case CarItemType.Wheel:
		{
			// These tables are offset by one from idx, so idx 1 reads tyreData[0] and idx 0 would
			// index -1.
			TyreData tyreData = CSVData.instance.tyreData[this.idx - 1];
			unit = tyreData.unit;
			cost = tyreData.cost;
			break;
		}
		case CarItemType.Vent:
		{
			RocketData rocketData = CSVData.instance.rocketData[this.idx - 1];
			unit = rocketData.unit;
			cost = rocketData.cost;
			break;
		}
		case CarItemType.Or:
		{
			DecorData decorData = CSVData.instance.decorData[this.idx - 1];
			unit = decorData.unit;
			cost = decorData.cost;
			break;
		}
		case CarItemType.Fire:
		{
			FireData fireData = CSVData.instance.fireData[this.idx];
			unit = fireData.unit;
			cost = fireData.cost;
			break;
		}
		case CarItemType.Weapon:
		{
			WeaponData weaponData = CSVData.instance.weaponData[this.idx];
			unit = weaponData.unit;
			cost = weaponData.cost;
			break;
		}
		}
		this.gw.ShowBuy(unit, cost);
	}
	public void SetStates(CarItemStatus st)
	{
		int num = (int)st;
		// The enum's integer value indexes boardSpriteNames, so every status passed here must
		// convert to 0, 1 or 2.
		this.boardSprite.spriteName = this.boardSpriteNames[num];
		// state[1] must carry a UILabel. It is given the item's name from GetItemName.
		this.state[1].GetComponent<UILabel>().text = this.GetItemName();
		// Saved for SetButtons, which runs the next time the tile is shown as selected.
		this.cacheStatus = st;
	}
	public string GetItemName()
	{
		// A type with no case returns null, and the label then receives null.
		string result = null;
		switch (this.itemType)
		{
		case CarItemType.CarBody:
			result = CSVData.instance.carItemData[this.idx].name;
			break;
		case CarItemType.Wheel:
			result = CSVData.instance.tyreData[this.idx - 1].name;
			break;
		case CarItemType.Vent:
			result = CSVData.instance.rocketData[this.idx - 1].name;
			break;
		case CarItemType.Or:
			result = CSVData.instance.decorData[this.idx - 1].name;
			break;
		case CarItemType.Fire:
			result = CSVData.instance.fireData[this.idx].name;
			break;
		case CarItemType.Weapon:
			result = CSVData.instance.weaponData[this.idx].name;
			break;
		}
		return result;
	}
	public void ShowSelected(bool visiable)
	{
		Debug.Log("!! ShowSelected =======================" + visiable);
		if (this.selectedSprite == null)
		{
			// The child marker is looked up by name once and cached. The name must match the child
			// exactly.
			this.selectedSprite = base.transform.FindChild("Selectd").gameObject;
		}
		// Writes the active flag only when it differs from the requested state.
		if (this.selectedSprite.active != visiable)
		{
			this.selectedSprite.active = visiable;
		}
		// Deselecting only hides the marker. It leaves GarageWin's buttons as they are.
		if (visiable)
		{
			this.SetButtons();
		}
	}
}
