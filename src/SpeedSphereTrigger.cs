/*
 * Grants its inspector-set prop type to any car entering, then starts the PropPos hide-and-revive
 * cycle.
 */
using UnityEngine;

public class SpeedSphereTrigger : MonoBehaviour {
	public PropType type;

	public void OnTriggerEnter(Collider other) {
		if (!gameObject.active) {
			return;
		}
		// Spawned on every entry, so a player car gets two.
		PoolManager.Pools["Particle"].Spawn("FuelEffect", transform.position);
		Rigidbody rigidbody = other.attachedRigidbody;
		if (rigidbody) {
			CarBase carBase = rigidbody.GetComponent<CarBase>();
			if (carBase) {
				if (carBase.isPlayerCar) {
					PoolManager.Pools["Particle"].Spawn("FuelEffect", transform.position); 
				}
				transform.GetComponentInParent<PropPos>().OnGetProp();
				carBase.carProps.OnGetProp(type);
			}
		}
	}
}
