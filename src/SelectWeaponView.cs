/*
 * The weapon slots, one per weapon in table order, and a close button.
 */
using UnityEngine;

public class SelectWeaponView : WindowView
{
	public WeaponItem[] weaponItems;
	public GameObject closeBt;
}
