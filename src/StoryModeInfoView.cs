/*
 * Level title, three mission texts, rival names and its three buttons.
 */
using UnityEngine;

public class StoryModeInfoView : WindowView
{
	public UILabel titleLabel;
	public UILabel[] missionTxts;
	public UILabel rivalLabel;
	public GameObject nextBt;
	public GameObject selectWeapon;
	public GameObject backBt;
}
