using UnityEngine;

/// <summary>
/// A window of the UI: it adds itself to UIManager when it wakes, loads its view UI/&lt;winName&gt;
/// as a child on its first Show and registers its buttons once. Show(caller) opens it as a popup
/// of caller, and hiding a popup hands focus back to caller.
/// </summary>
public class WindowBase : MonoBehaviour
{
	public WindowName winName;
	internal WindowView view;
	internal WindowBase callerWin;
	internal bool isShowing;
	internal bool isShowFeatureView;

	public virtual void Awake()
	{
		Singleton<UIManager>.Instance.AddWindow(winName, this);
	}

	void LoadView()
	{
		if (view != null)
			return;
		GameObject go = NGUITools.AddChild(gameObject, Resources.Load("UI/" + winName) as GameObject);
		view = go.GetComponent<WindowView>();
		Register();
	}

	/// <summary>
	/// Shows the view; a window already showing keeps its view as it is and only redraws.
	/// </summary>
	public virtual void Show()
	{
		LoadView();
		if (isShowing)
			return;
		isShowing = true;
		view.Show();
	}

	public virtual void Show(WindowBase caller)
	{
		LoadView();
		callerWin = caller;
		Show();
	}

	public virtual void Hide()
	{
		isShowing = false;
		if (view != null)
			view.Hide();
		if (callerWin)
		{
			WindowBase caller = callerWin;
			callerWin = null;
			Singleton<UIManager>.Instance.PopWinBack(caller);
		}
	}

	/// <summary>
	/// The back key closes a popup; full-screen windows say where back leads.
	/// </summary>
	public virtual void OnEscape()
	{
		if (callerWin)
			Hide();
	}

	public virtual void ChildWinBack(WindowBase child)
	{
	}

	protected virtual void Register()
	{
	}
}
