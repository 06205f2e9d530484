using UnityEngine;

public class SelectWeapon : WindowBase
{
}
