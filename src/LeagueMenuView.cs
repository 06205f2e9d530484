/*
 * Widgets of the league menu: its back button, its labels and its menu buttons.
 */
using UnityEngine;

public class LeagueMenuView : WindowView
{
	public GameObject backBt;
	public UILabel[] cupsNum;
	public GameObject[] menuButton;
}
