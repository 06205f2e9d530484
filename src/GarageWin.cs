using System.Collections;
using UnityEngine;

/// <summary>
/// The garage: six tabs (car bodies, wheels, vents, ornaments, fires, weapons); a tapped item is
/// previewed on the garage car, and can be bought with screws or gems and equipped.
/// </summary>
public class GarageWin : WindowBase
{
	/// <summary>
	/// Set by the level result's boost button: the garage then opens on the ornaments.
	/// </summary>
	internal static bool isShowBoost;

	/// <summary>
	/// Full scale of the hp, speed and fuel sliders.
	/// </summary>
	static readonly float[] statMax = { 5000f, 150f, 400f };

	internal GarageView gameView;
	int currentTab;
	int buyUnit;
	int buyCost;

	protected override void Register()
	{
		gameView = (GarageView)view;
		gameView.Window = this;
		for (int i = 0; i < gameView.content.Length; i++)
		{
			UIEventListener.Get(gameView.smallBt[i]).onClick += OnTab;
			UIEventListener.Get(gameView.bigBt[i]).onClick += OnTab;
		}
		UIEventListener.Get(gameView.matchBt).onClick += OnMatch;
		UIEventListener.Get(gameView.buyBt).onClick += OnBuy;
		UIEventListener.Get(gameView.equipBt).onClick += OnEquip;
	}

	public override void Show()
	{
		base.Show();
		// The garage may open first, before the menu has put the player's car on its stand.
		Singleton<UIScene>.Instance.LoadPlayerCar();
		StartCoroutine(OpenFirstTab());
	}

	/// <summary>
	/// Waits a frame, so that the view's Start has read the equip button's label before a tab
	/// hides that button; the tutorial's garage step (tutorialState 2) opens the ornaments too.
	/// </summary>
	IEnumerator OpenFirstTab()
	{
		yield return null;
		if (isShowBoost || Singleton<GameDataManager>.Instance.playerData.tutorialState == 2)
		{
			isShowBoost = false;
			OpenTab((int)CarItemType.Or);
			gameView.itemsCollects[currentTab].carItems[0].ShowItem();
		}
		else
		{
			OpenTab((int)CarItemType.CarBody);
		}
	}

	public override void OnEscape()
	{
		OnMatch(null);
	}

	void OnMatch(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
		Singleton<UIScene>.Instance.ShowMainWin();
	}

	void OnTab(GameObject go)
	{
		for (int i = 0; i < gameView.content.Length; i++)
		{
			if (go == gameView.smallBt[i] || go == gameView.bigBt[i])
				OpenTab(i);
		}
	}

	/// <summary>
	/// Shows tab idx as selected (its big button) and its list; weapons show on the mood box and
	/// fires as the boost flame.
	/// </summary>
	void OpenTab(int idx)
	{
		currentTab = idx;
		for (int i = 0; i < gameView.content.Length; i++)
		{
			gameView.content[i].SetActiveRecursively(i == idx);
			gameView.bigBt[i].SetActiveRecursively(i == idx);
			gameView.smallBt[i].SetActiveRecursively(i != idx);
		}
		UIScene scene = Singleton<UIScene>.Instance;
		if (idx == (int)CarItemType.Weapon)
		{
			scene.ShowWeapon();
			ShowWeaponInfo();
		}
		else
		{
			scene.ShowCar();
			scene.ShowBoostFire(idx == (int)CarItemType.Fire);
		}
		ShowSelectTabItem();
		ShowSpecialPower();
	}

	/// <summary>
	/// Moves the preview to the previous or next item of the open tab.
	/// </summary>
	public void ChangeItem(bool left)
	{
		ShopItem[] items = gameView.itemsCollects[currentTab].carItems;
		int shown = PreviewID(currentTab);
		int i = 0;
		while (i < items.Length - 1 && items[i].idx != shown)
			i++;
		i = (i + (left ? items.Length - 1 : 1)) % items.Length;
		items[i].ShowItem();
	}

	int PreviewID(int tab)
	{
		UIScene s = Singleton<UIScene>.Instance;
		switch ((CarItemType)tab)
		{
			case CarItemType.CarBody: return s.currentCarID;
			case CarItemType.Wheel: return s.currentWheelID;
			case CarItemType.Vent: return s.currentVentID;
			case CarItemType.Or: return s.currentOrID;
			case CarItemType.Fire: return s.currentFireID;
			default: return s.currentWeaponID;
		}
	}

	/// <summary>
	/// The player's bought flags for one kind of item.
	/// </summary>
	internal static bool[] Bought(CarItemType type)
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		switch (type)
		{
			case CarItemType.CarBody: return p.hasBoughtCar;
			case CarItemType.Wheel: return p.hasBoughtWheel;
			case CarItemType.Vent: return p.hasBoughtVent;
			case CarItemType.Or: return p.hasBoughtOrnament;
			case CarItemType.Fire: return p.hasBoughtFire;
			default: return p.hasBoughtWeapon;
		}
	}

	public void ShowSelectTabItem()
	{
		gameView.itemsCollects[currentTab].ShowItem();
	}

	/// <summary>
	/// The preview's battle power against the equipped car's, its hp, speed and fuel against the
	/// equipped ones, and the open tab's part's special power.
	/// </summary>
	public void ShowSpecialPower()
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		UIScene s = Singleton<UIScene>.Instance;
		GameDataManager gdm = Singleton<GameDataManager>.Instance;
		gameView.SetBPValue(gdm.GetBPValue(p.carID, p.wheelID, p.ventID, p.orID),
			gdm.GetBPValue(s.currentCarID, s.currentWheelID, s.currentVentID, s.currentOrID));
		float[] equipped = RGKCar_Setup.GetStats(p.carID, p.wheelID, p.ventID, p.orID);
		float[] preview = RGKCar_Setup.GetStats(s.currentCarID, s.currentWheelID, s.currentVentID, s.currentOrID);
		for (int i = 0; i < 3; i++)
			gameView.SetSlider(i, equipped[i] / statMax[i], (preview[i] - equipped[i]) / statMax[i]);

		CSVData data = CSVData.instance;
		switch ((CarItemType)currentTab)
		{
			case CarItemType.CarBody:
				gameView.ShowItemInfo(data.carItemData[s.currentCarID].special);
				break;
			case CarItemType.Wheel:
				gameView.ShowItemInfo(data.tyreData[s.currentWheelID - 1].special);
				break;
			case CarItemType.Vent:
				gameView.ShowItemInfo(data.rocketData[s.currentVentID - 1].special);
				break;
			case CarItemType.Or:
				if (s.currentOrID >= 1)
					gameView.ShowItemInfo(data.decorData[s.currentOrID - 1].special);
				else
					gameView.ShowItemInfo(false);
				break;
			case CarItemType.Fire:
				gameView.ShowItemInfo(false);
				break;
		}
	}

	public void ShowWeaponInfo()
	{
		int id = Singleton<UIScene>.Instance.currentWeaponID;
		if (id >= 0)
			gameView.ShowItemInfo(CSVData.instance.weaponData[id].describe);
		else
			gameView.ShowItemInfo(false);
	}

	/// <summary>
	/// The previewed item is not owned: its price and currency with the buy button.
	/// </summary>
	public void ShowBuy(int unit, int cost)
	{
		buyUnit = unit;
		buyCost = cost;
		gameView.ShowBuy(unit, cost);
		ShowButtons(true, false);
	}

	public void ShowOwn()
	{
		ShowButtons(false, false);
	}

	/// <summary>
	/// The equipped item keeps the equip button and shows the equipped mark.
	/// </summary>
	public void ShowEquip()
	{
		ShowButtons(false, true);
	}

	void ShowButtons(bool buy, bool equipped)
	{
		gameView.buyBt.SetActiveRecursively(buy);
		gameView.buyNumTxt.gameObject.SetActiveRecursively(buy);
		gameView.equipBt.SetActiveRecursively(!buy);
		gameView.ownBt.SetActiveRecursively(equipped);
	}

	/// <summary>
	/// Buys the previewed item with screws or gems, as its unit says.
	/// </summary>
	void OnBuy(GameObject go)
	{
		GameDataManager gdm = Singleton<GameDataManager>.Instance;
		if (buyUnit == 0 && gdm.CoinNum < buyCost || buyUnit == 1 && gdm.GemNum < buyCost)
		{
			Platform.ToastShort(buyUnit == 0 ? "NO ENOUGH SCREWS" : "NO ENOUGH GEMS");
			return;
		}
		if (buyUnit == 0)
			gdm.CoinNum -= buyCost;
		else
			gdm.GemNum -= buyCost;
		Bought((CarItemType)currentTab)[PreviewID(currentTab)] = true;
		if (currentTab == (int)CarItemType.CarBody)
			Singleton<UIScene>.Instance.PlayBuyCarEffect();
		gdm.Save();
		Singleton<AudioManager>.Instance.Reward();
		ShowSelectTabItem();
	}

	/// <summary>
	/// Equips the previewed item and saves; the menu's car then carries it.
	/// </summary>
	void OnEquip(GameObject go)
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		int id = PreviewID(currentTab);
		switch ((CarItemType)currentTab)
		{
			case CarItemType.CarBody: p.carID = id; break;
			case CarItemType.Wheel: p.wheelID = id; break;
			case CarItemType.Vent: p.ventID = id; break;
			case CarItemType.Or: p.orID = id; break;
			case CarItemType.Fire: p.fireID = id; break;
			default: p.weaponID = id; break;
		}
		Singleton<GameDataManager>.Instance.Save();
		Singleton<UIScene>.Instance.LoadPlayerCar();
		OpenTab(currentTab);
	}
}
