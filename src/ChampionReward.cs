using UnityEngine;

/// <summary>
/// The prize popup of a finished cup.
/// </summary>
public class ChampionReward : MonoBehaviour
{
	public void ShowRankReward(int rank, int exp, int coins) { throw new System.NotImplementedException("owed to issue 12, league and cups"); }
}
