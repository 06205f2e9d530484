using System.Collections;
using UnityEngine;

/// <summary>
/// One recorded sample of the replay, taken at time; Apply plays it back.
/// </summary>
public abstract class ReplayRecord
{
	internal float time;

	public abstract IEnumerator Apply();
}
