/*
 * The quick play window's rule and arena selectors and two buttons.
 */
using UnityEngine;

public class QuickPlayView : WindowView
{
	public SelectRulesButton rulesBt;
	public SelectArenaButton arenaBt;
	public GameObject playBt;
	public GameObject backBt;
}
