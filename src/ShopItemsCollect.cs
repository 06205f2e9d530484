/*
 * Refreshes a row of garage shop items for one part category, so that each item shows whether it
 * is bought or equipped and whether it is highlighted. ShowItem finds the garage window once and
 * caches it. It then reads the player's equipped id and bought flags for the category from the
 * saved player data, and reads the current id from the scene. Each item's idx indexes the bought
 * array and is compared with both ids. OnShowChild and OnShowText only write the hierarchy and the
 * label texts to the log.
 */
using UnityEngine;

public class ShopItemsCollect : MonoBehaviour {
	public ShopItem[] carItems;
	public CarItemType itemType;
	/// <summary>
	/// Set on the first ShowItem call and reused after that; this class does not read it anywhere
	/// else.
	/// </summary>
	GarageWin gw;

	public void ShowItem () {
		Debug.Log("!! ShopItemsCollect ShowItem =============");
		if(gw == null) {
			WindowBase wb = Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin);
			gw = (GarageWin)wb;
		}

		// selectedId is the saved equipped part and BuyedId is the scene's current part. The two
		// are kept apart, so an item can be Owned and still highlighted.
		int selectedId = 0;
		int BuyedId = 0;
		bool[] isBuy = null;
		PlayerData playData = Singleton<GameDataManager>.Instance.playerData;
		switch (itemType) {
		case CarItemType.CarBody:
			selectedId = playData.carID;
			BuyedId = Singleton<UIScene>.Instance.currentCarID;
			isBuy = playData.hasBoughtCar;
			break;
		case CarItemType.Wheel:
			selectedId = playData.wheelID;
			BuyedId = Singleton<UIScene>.Instance.currentWheelID;
			isBuy = playData.hasBoughtWheel;
			break;
		case CarItemType.Vent:
			selectedId = playData.ventID;
			BuyedId = Singleton<UIScene>.Instance.currentVentID;
			isBuy = playData.hasBoughtVent;
			break;
		case CarItemType.Or:
			selectedId = playData.orID;
			BuyedId = Singleton<UIScene>.Instance.currentOrID;
			isBuy = playData.hasBoughtOrnament;
			break;
		case CarItemType.Fire:
			selectedId = playData.fireID;
			BuyedId = Singleton<UIScene>.Instance.currentFireID;
			isBuy = playData.hasBoughtFire;
			break;
		case CarItemType.Weapon:
			selectedId = playData.weaponID;
			BuyedId = Singleton<UIScene>.Instance.currentWeaponID;
			isBuy = playData.hasBoughtWeapon;
			break;
		}

		int i = 0;
		int count = carItems.Length;
		Debug.Log("!! ShopItemsCollect ShowItem ==="+count);
		for (;i<count;i++){
		   int idx = carItems[i].idx;
		   // The status comes from the bought and equipped state, while the highlight below
		   // depends only on the scene's id. For example, with carID 2 and currentCarID 5, item 2
		   // is Equiped and item 5 gets the highlight.
		   if(isBuy[idx]) {
				// 玩家已购买
				if(selectedId == idx) {
					// 玩家装备
					carItems[i].SetStates(CarItemStatus.Equiped);
				} else {
					// 玩家未装备
					carItems[i].SetStates(CarItemStatus.Owned);
				}
			} else{
				// 玩家未购买
				carItems[i].SetStates(CarItemStatus.NotBuy);
			}

			if(idx == BuyedId) {
				carItems[i].ShowSelected(true);
			} else {
				carItems[i].ShowSelected(false);
			}

		}

	}

		/// <summary>
		/// Recursive depth-first walk that logs each parent and child name pair, going as deep as
		/// the hierarchy goes.
		/// </summary>
		private void OnShowChild(Transform parent) {
		 for (int i = 0; i < parent.childCount; i++) {
			 Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			 OnShowChild(parent.GetChild(i));

		 }

	 }

	 // 打印全部字体
	 private void OnShowText(Transform parent) {
		 // GetComponentsInChildren also returns a label on the parent itself, and by default it
		 // skips inactive objects.
		 UILabel[] uiLabels = parent.GetComponentsInChildren<UILabel>();

		 for (int i = 0; i < uiLabels.Length; i++) {
			 Debug.Log("!!字体父对象的名字是：" + uiLabels[i].transform.parent.name + "字体的名字是：" + uiLabels[i].transform.name + "字体是" + uiLabels[i].text);

		 }

	 }
}
