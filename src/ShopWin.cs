using UnityEngine;

/// <summary>
/// The shop that video buttons may sit in; it tells whether its coin tab is showing.
/// </summary>
public class ShopWin : WindowBase
{
	internal bool isShowingCoinTab;

	public bool IsShowingCoinTab()
	{
		return isShowingCoinTab;
	}
}
