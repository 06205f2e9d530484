using UnityEngine;

/// <summary>
/// A story level's missions and rival before its match.
/// </summary>
public class StoryModeInfoWin : WindowBase
{
	public static void SetLevelGloablData(LevelData level) { throw new System.NotImplementedException("owed to issue 11, story mode"); }
}
