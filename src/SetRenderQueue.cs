/*
 * At start, sets the render queue of this object's renderer material to renderQueueV, which is
 * 3100 unless changed in the inspector.
 */
using UnityEngine;
public class SetRenderQueue : MonoBehaviour
{
	public int renderQueueV = 3100;
	private void Start()
	{
		base.renderer.material.renderQueue = this.renderQueueV;
	}
}
