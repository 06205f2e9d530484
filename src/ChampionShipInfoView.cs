/*
 * Widgets that ChampionShipInfoWin fills with the round, both teams and its buttons.
 */
using UnityEngine;

public class ChampionShipInfoView : WindowView
{
	public UILabel roundLabel;
	public CupTeam myTeam;
	public CupTeam rivalTeam;
	public GameObject startBt;
	public GameObject backBt;
}
