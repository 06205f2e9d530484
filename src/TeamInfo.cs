using UnityEngine;

/// <summary>
/// The tutorial's team choice: the three teams with their logos and names; the chosen one becomes
/// the player's team and the tutorial match begins.
/// </summary>
public class TeamInfo : MonoBehaviour
{
	public GameObject[] teams;
	public UISprite[] logos;
	public UILabel[] names;

	void Awake()
	{
		for (int i = 0; i < teams.Length; i++)
		{
			logos[i].spriteName = UINameDefine.GetMyTeamLogoName(i);
			names[i].text = UINameDefine.GetMyName(i);
			UIEventListener.Get(teams[i]).onClick += OnChoose;
		}
	}

	void OnChoose(GameObject go)
	{
		Singleton<GameDataManager>.Instance.playerData.myTeamIdx = System.Array.IndexOf(teams, go);
		gameObject.SetActiveRecursively(false);
		Singleton<TutorialManager>.Instance.FinishedShowTeam();
	}
}
