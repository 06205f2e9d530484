using UnityEngine;

/// <summary>
/// One day's slot of the daily bonus.
/// </summary>
public class DailyItem : MonoBehaviour
{
	public UILabel[] itemNum;
	public UISprite[] uiSprite;

	public void SetState(int day, bool claimed, bool firstWeek) { throw new System.NotImplementedException("owed to issue 6, the daily bonus"); }
	public void Claim() { throw new System.NotImplementedException("owed to issue 6, the daily bonus"); }
}
