using UnityEngine;

/// <summary>
/// The paused match (time stands still): resume, restart the match, or leave for the menu.
/// </summary>
public class PauseWin : WindowBase
{
	protected override void Register()
	{
		PauseView pauseView = (PauseView)view;
		UIEventListener.Get(pauseView.resumeBt).onClick += OnResume;
		UIEventListener.Get(pauseView.restartBt).onClick += OnRestart;
		UIEventListener.Get(pauseView.menuBt).onClick += OnMenu;
	}

	public override void OnEscape()
	{
		OnResume(null);
	}

	void OnResume(GameObject go)
	{
		Time.timeScale = 1;
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GameWin);
	}

	void OnRestart(GameObject go)
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	void OnMenu(GameObject go)
	{
		Time.timeScale = 1;
		UIScene.nextWin = WindowName.MainWin;
		Loading.LoadToUI();
	}
}
