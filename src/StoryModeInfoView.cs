using UnityEngine;

public class StoryModeInfoView : WindowView
{
	public GameObject nextBt;
	public GameObject selectWeapon;
}
