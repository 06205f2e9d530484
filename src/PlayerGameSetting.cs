/// <summary>
/// The player's settings and offers, saved beside the player's record.
/// </summary>
[System.Serializable]
public class PlayerGameSetting
{
	public bool isAdFree;
	/// <summary>
	/// The sale offers a new player's first 48 hours; GameDataManager clears it when it ends.
	/// </summary>
	public bool shouldShowSale = true;
	/// <summary>
	/// 0 offers car 3, 1 offers car 4.
	/// </summary>
	public int saleIdx;
	public bool hasShowMoreGameRedDot;
	public int watchVideoCntToday;
	public string lastWatchVideoAdsTime = "";
}
