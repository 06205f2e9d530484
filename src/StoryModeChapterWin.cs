using UnityEngine;

public class StoryModeChapterWin : WindowBase
{
}
