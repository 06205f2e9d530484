using UnityEngine;

/// <summary>
/// The match result.
/// </summary>
public class ResultWin : WindowBase
{
	internal static bool win;
	internal static bool isMyMVP;
	internal int Reward;

	public static bool IsWin() { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
