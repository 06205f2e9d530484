/*
 * Lists the chapters, with stars for each open chapter and a lock for the others, then opens the
 * level list of a tapped open chapter.
 */
using UnityEngine;

/// <summary>
/// Story mode's ten chapters, open up to the player's current chapter, each with its stars.
/// </summary>
public class StoryModeChapterWin : WindowBase
{
	internal StoryModeChapterView gameView;

	protected override void Register()
	{
		gameView = (StoryModeChapterView)view;
		for (int i = 0; i < gameView.chapterItems.Length; i++)
			UIEventListener.Get(gameView.chapterItems[i]).onClick += OnChapter;
		UIEventListener.Get(gameView.backBt).onClick += OnBack;
	}

	public override void Show()
	{
		base.Show();
		PlayerData p = Singleton<GameDataManager>.Instance.playerData;
		for (int i = 0; i < gameView.chapterItems.Length; i++)
		{
			string title = (i + 1) + ". " + CSVData.instance.chapterData[i].title;
			// With currentChapter 2, chapters 1 to 3 show their stars out of 15 and the rest read
			// locked.
			gameView.chapterLabels[i].text = i <= p.currentChapter ? title + "  " + p.chapterStar[i] + "/15" : title + "  locked";
		}
	}

	void OnChapter(GameObject go)
	{
		int idx = System.Array.IndexOf(gameView.chapterItems, go);
		// Locked chapters ignore the tap by the same test the labels use.
		if (idx > Singleton<GameDataManager>.Instance.playerData.currentChapter)
			return;
		StoryModeLevelWin.chapterIdx = idx;
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeLevelWin);
	}

	public override void OnEscape()
	{
		OnBack(null);
	}

	void OnBack(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
	}
}
