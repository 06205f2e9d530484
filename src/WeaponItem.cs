using UnityEngine;

/// <summary>
/// One weapon of the weapon choice.
/// </summary>
public class WeaponItem : MonoBehaviour
{
	public GameObject ownBt;
}
