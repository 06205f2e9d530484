using UnityEngine;

/// <summary>
/// One team's slot of the cup bracket: its logo and name, the player's own team for -1.
/// </summary>
public class CupTeam : MonoBehaviour
{
	public UISprite logo;
	public UILabel nameLabel;

	public void ShowTeam(int idx)
	{
		gameObject.SetActiveRecursively(true);
		if (idx < 0)
		{
			int myTeam = Singleton<GameDataManager>.Instance.playerData.myTeamIdx;
			logo.spriteName = UINameDefine.GetMyTeamLogoName(myTeam);
			nameLabel.text = UINameDefine.GetMyName(myTeam);
		}
		else
		{
			// A rival team goes by its first member's name.
			logo.spriteName = "team" + (idx + 1);
			nameLabel.text = CSVData.instance.teamMemberData[idx * 3].name;
		}
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}
