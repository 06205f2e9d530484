using UnityEngine;

/// <summary>
/// One level of a story chapter: its number, its stars and whether it is open; tapping an open
/// level shows its info.
/// </summary>
public class LevelItem : MonoBehaviour
{
	public UILabel levelLabel;
	public UISprite[] stars;
	public UISprite lockSprite;

	private int level;

	public void Init(int level)
	{
		this.level = level;
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		levelLabel.text = (level + 1).ToString();
		for (int i = 0; i < stars.Length; i++)
			stars[i].enabled = (p.levelStar[level] & (1 << i)) != 0;
		lockSprite.enabled = level > p.currentLevel;
	}

	void OnClick()
	{
		if (level > Singleton<GameDataManager>.Instance.playerData.currentLevel)
			return;
		GlobalData.level = level;
		StoryModeInfoWin.SetLevelGloablData(CSVData.instance.levelData[level]);
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeInfoWin);
	}
}
