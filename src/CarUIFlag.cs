using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The name and health flags over the cars, and the arrow over the target ball.
/// </summary>
public class CarUIFlag : MonoBehaviour
{
	public Ref flagPrefab;
	public TargetArrow targetArrow;

	private Dictionary<Transform, Ref> flags = new Dictionary<Transform, Ref>();

	public Ref UseFlag(Transform car, TeamColor color, float offsetY, string name)
	{
		Ref flag = NGUITools.AddChild(gameObject, flagPrefab.gameObject).GetComponent<Ref>();
		flag.Show(car, color, offsetY, name);
		flags[car] = flag;
		return flag;
	}

	public void SetVisible(Transform car, bool visible)
	{
		Ref flag;
		if (flags.TryGetValue(car, out flag))
			flag.SetVisible(visible);
	}

	public void UseTargetFlag(Transform target, float offsetY)
	{
		targetArrow.Show(target, offsetY);
	}

	public void HideTargetFlag()
	{
		targetArrow.SetVisible(false);
	}
}
