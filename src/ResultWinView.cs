using UnityEngine;

public class ResultWinView : WindowView
{
	public GameObject nextBt;
	public UILabel titleLabel;
	public UILabel scoresLabel;
	/// <summary>
	/// Blue's cars, then red's.
	/// </summary>
	public Result_Data[] rows;
	public UILabel rewardLabel;
	public UILabel expLabel;
}
