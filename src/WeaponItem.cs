using UnityEngine;

/// <summary>
/// One weapon of the weapon choice: its name, the button to equip it when owned, and whether it
/// is equipped.
/// </summary>
public class WeaponItem : MonoBehaviour
{
	public UILabel nameLabel;
	public GameObject ownBt;
	public UISprite equippedMark;
}
