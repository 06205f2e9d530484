/*
 * Instantiates uiPrefab as a child of this object through NGUITools.AddChild when it wakes.
 */
using UnityEngine;
public class PrefabLoader : MonoBehaviour
{
	public GameObject uiPrefab;
	private void Awake()
	{
		NGUITools.AddChild(base.gameObject, this.uiPrefab);
	}
	private void Update()
	{
	}
}
