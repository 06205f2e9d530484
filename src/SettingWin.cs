using UnityEngine;

/// <summary>
/// The settings popup; it only closes.
/// </summary>
public class SettingWin : WindowBase
{
	protected override void Register()
	{
		UIEventListener.Get(((SettingView)view).closeBt).onClick += OnClose;
	}

	void OnClose(GameObject go)
	{
		Hide();
	}
}
