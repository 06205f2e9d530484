/*
 * Fills one row of the player-level list. The label shows lv+1, and rows up to the player's
 * current level show their ability text from CSVData. The current level row gets colour c2 and
 * another frame sprite, and earlier rows get c1.
 */
using UnityEngine;
public class PlayerLevelItem : MonoBehaviour
{
	public UILabel levelLabel;
	public UILabel abilityLabel;
	private Color c1 = new Color(0.44705883f, 0.7882353f, 0.4117647f, 1f);
	private Color c2 = new Color(0.40392157f, 0.7254902f, 0.99215686f, 1f);
	public void Init(int lv)
	{
		// lv is 0-based, so lv 0 is shown as level 1.
		this.levelLabel.text = "等级." + (lv + 1).ToString();
		int playerLevel = Singleton<GameDataManager>.Instance.playerData.playerLevel;
		// Rows above the player's level keep the prefab's default ability text and colours.
		if (lv <= playerLevel)
		{
			string content = CSVData.instance.GetPlayerLevelData(lv).content;
			this.abilityLabel.text = content;
			if (lv == playerLevel)
			{
				this.levelLabel.color = this.c2;
				this.abilityLabel.color = this.c2;
				base.GetComponent<UISprite>().spriteName = "biankuang1_lan";
				return;
			}
			this.levelLabel.color = this.c1;
			this.abilityLabel.color = this.c1;
		}
	}
}
