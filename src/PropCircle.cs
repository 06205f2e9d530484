/*
 * Attaches a ring to a target. The small ring is kept 6 units ahead of the target along the
 * camera's horizontal facing, at height 0.5. The large one stays centred and disables LateUpdate,
 * which needs cam.
 */
using UnityEngine;

public class PropCircle : MonoBehaviour {
	internal Transform target;
	private Transform mTransform;
	private Transform cam;

	void Awake() {
		mTransform = transform;
	}

	// Use this for initialization
	public void Init(Transform pTarget, bool isSmall) {
		target = pTarget;
		mTransform.parent = pTarget;
		if (isSmall) {
			mTransform.localScale = new Vector3(4, 4, 4);
			cam = Camera.main.transform;
		} else {
			mTransform.localPosition = Vector3.zero;
			mTransform.localScale = new Vector3(18, 18, 18);
		}
		enabled = isSmall;
	}
	
	void LateUpdate () {
		Vector3 pos = cam.forward;
		pos.y = 0;
		pos.Normalize();
		Vector3 targetPos = target.position + pos * 6;
		targetPos.y = 0.5f;
		mTransform.position = targetPos;
	}
}
