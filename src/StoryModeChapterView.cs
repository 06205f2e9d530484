using UnityEngine;

public class StoryModeChapterView : WindowView
{
	public GameObject[] chapterItems;
}
