/*
 * The settings popup's view, which holds only its close button.
 */
using UnityEngine;

public class SettingView : WindowView
{
	public GameObject closeBt;
}
