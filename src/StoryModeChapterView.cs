using UnityEngine;

public class StoryModeChapterView : WindowView
{
	public GameObject[] chapterItems;
	/// <summary>
	/// Each chapter's title, stars or lock, beside chapterItems.
	/// </summary>
	public UILabel[] chapterLabels;
	public GameObject backBt;
}
