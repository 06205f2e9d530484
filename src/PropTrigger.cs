/*
 * Each time the trigger is enabled it rolls a random prop type and attaches that type's box from
 * the pool, so every respawn by PropPos offers a new prop. A car entering removes the box, starts
 * the respawn and grants the prop.
 */
using UnityEngine;

public class PropTrigger : MonoBehaviour {
	private PropType type;
	private Transform propBox;

	public void OnEnable() {
		type = Singleton<PropsSystem>.Instance.GenRandomProp();
		propBox = Singleton<PropsSystem>.Instance.GetPropBox(type);
		propBox.parent = transform;
		propBox.localPosition = Vector3.zero;
	}

	public void OnTriggerEnter(Collider other) {
		if (!gameObject.active) {
			return;
		}

		Rigidbody rigidbody = other.attachedRigidbody;
		if (rigidbody) {
			CarBase carBase = rigidbody.GetComponent<CarBase>();
			if (carBase) {
				if (carBase.isPlayerCar) {
					PoolManager.Pools["Particle"].Spawn("WeaponEffect", transform.position); 
				}
				Singleton<PropsSystem>.Instance.DestoryPropBox(propBox);
				transform.GetComponentInParent<PropPos>().OnGetProp();
				carBase.carProps.OnGetProp(type);
			}
		}
	}
}
