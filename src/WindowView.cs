using UnityEngine;

/// <summary>
/// The loaded view of a window: the prefab UI/&lt;WindowName&gt; whose fields the window reads.
/// </summary>
public class WindowView : MonoBehaviour
{
	/// <summary>
	/// Drawing order; a popup is placed ten steps above the window that opened it.
	/// </summary>
	public int depth;

	public virtual void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}
