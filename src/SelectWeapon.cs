/*
 * Lists each weapon's name from the weapon table by slot index, shows the equip button only for
 * owned weapons and marks the equipped one. Equipping saves the choice and redraws the list.
 */
using UnityEngine;

/// <summary>
/// The weapon choice before a story match: an owned weapon is equipped with its button.
/// </summary>
public class SelectWeapon : WindowBase
{
	internal SelectWeaponView gameView;

	protected override void Register()
	{
		gameView = (SelectWeaponView)view;
		for (int i = 0; i < gameView.weaponItems.Length; i++)
			UIEventListener.Get(gameView.weaponItems[i].ownBt).onClick += OnEquip;
		UIEventListener.Get(gameView.closeBt).onClick += OnClose;
	}

	public override void Show()
	{
		base.Show();
		Refresh();
	}

	void Refresh()
	{
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		for (int i = 0; i < gameView.weaponItems.Length; i++)
		{
			WeaponItem item = gameView.weaponItems[i];
			item.nameLabel.text = CSVData.instance.weaponData[i].name;
			// Because a hidden button cannot be clicked, only owned weapons can be equipped.
			item.ownBt.SetActiveRecursively(p.hasBoughtWeapon[i]);
			item.equippedMark.enabled = p.weaponID == i;
		}
	}

	void OnEquip(GameObject go)
	{
		for (int i = 0; i < gameView.weaponItems.Length; i++)
		{
			// The clicked button's slot index is the weapon id. A button that matches no slot
			// leaves weaponID unchanged, but the list is still saved and redrawn.
			if (gameView.weaponItems[i].ownBt == go)
				Singleton<GameDataManager>.Instance.playerData.weaponID = i;
		}
		Singleton<GameDataManager>.Instance.Save();
		Refresh();
	}

	void OnClose(GameObject go)
	{
		Hide();
	}
}
