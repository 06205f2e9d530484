using UnityEngine;

/// <summary>
/// One level of a story chapter's list.
/// </summary>
public class LevelItem : MonoBehaviour
{
	public void Init(int level) { throw new System.NotImplementedException("owed to issue 11, story mode"); }
}
