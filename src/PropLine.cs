/*
 * Parents the object to a target, placing it at the target's origin with the target's rotation.
 */
using UnityEngine;

public class PropLine : MonoBehaviour {

	internal Transform target;
	private Transform mTransform;

	void Awake() {
		mTransform = transform;
	}

	// Use this for initialization
	public void Init (Transform pTarget) {
		target = pTarget;
		mTransform.parent = pTarget;
		mTransform.localPosition = Vector3.zero;
		mTransform.localEulerAngles = Vector3.zero;
	}
}
