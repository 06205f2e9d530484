using UnityEngine;

/// <summary>
/// The popup that confirms a cup's reset: yes starts a new draw, no closes it.
/// </summary>
public class ChampionReset : MonoBehaviour
{
	public GameObject yesBt;
	public GameObject noBt;

	void Awake()
	{
		UIEventListener.Get(yesBt).onClick += OnYes;
		UIEventListener.Get(noBt).onClick += OnNo;
	}

	void OnYes(GameObject go)
	{
		gameObject.SetActiveRecursively(false);
		NGUITools.FindInParents<ChampionShipWin>(gameObject).ResetData();
	}

	void OnNo(GameObject go)
	{
		gameObject.SetActiveRecursively(false);
	}
}
