using UnityEngine;

/// <summary>
/// The prize popup of a finished cup: the rank and the exp and screws it paid.
/// </summary>
public class ChampionReward : MonoBehaviour
{
	public UILabel rankLabel;
	public UILabel expLabel;
	public UILabel coinsLabel;
	public GameObject closeBt;

	void Awake()
	{
		UIEventListener.Get(closeBt).onClick += OnClose;
	}

	public void ShowRankReward(int rank, int exp, int coins)
	{
		gameObject.SetActiveRecursively(true);
		rankLabel.text = "No. " + rank;
		expLabel.text = "+" + exp + " EXP";
		coinsLabel.text = "+" + coins;
	}

	void OnClose(GameObject go)
	{
		gameObject.SetActiveRecursively(false);
	}
}
