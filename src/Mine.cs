/*
 * Throws a pooled mine in an arc to a point 8 units ahead of the camera's horizontal facing and
 * shows its ground marker once it lands. It detonates on the first non-owner rigidbody that is not
 * a teammate or dead car.
 */
using UnityEngine;
using System.Collections;

public class Mine : MonoBehaviour {

	internal GameObject owner;
	public GameObject mineBg;

	private CarBase ownerCar;
	private Transform mTransform;
	private Rigidbody mRigidbody;

	public void Init(GameObject go) {
		mTransform = transform;
		mRigidbody = rigidbody;
		owner = go;
		ownerCar = go.GetComponent<CarBase>();

		Vector3 pos = Camera.main.transform.forward;
		pos.y = 0;
		pos.Normalize();
		Vector3 targetPos = mTransform.position + pos * 8;
		targetPos.y = 0.5f;
		StartCoroutine(Move(targetPos));
	}

	public IEnumerator Move(Vector3 targetPos) {
		mineBg.active = false;
		Vector3 dir = targetPos - mTransform.position;
		dir.y = 0;
		float dis = dir.magnitude;
		dir /= dis;

		float g = 200;
		float ut = 0.3f;
		// With g 200 and ut 0.3, flyTime is about 0.333 s; for 8 units the horizontal speed is 24
		// and the starting upward speed 30.
		float flyTime = 2 / (g * ut) + ut;

		Vector3 velocity = (dis / flyTime) * dir;
		velocity.y = g * ut * 0.5f;

		while (mTransform.position.y > 0.1f) {
			// Translate moves along the mine's own axes.
			mTransform.Translate(velocity * Time.deltaTime);
			velocity.y -= Time.deltaTime * g;
			yield return null;
		}

		mineBg.active = true;
	}

	void OnTriggerEnter(Collider c) {
		if (!gameObject.active) {
			return;
		}

		if (c.attachedRigidbody == null) {
			return;
		}

		GameObject go = c.attachedRigidbody.gameObject;
		if (go != owner) {
			if (go.CompareTag("Car")) {
				CarBase carBase = go.GetComponent<CarBase>();
				if (carBase.teamColor == ownerCar.teamColor || carBase.isDead) {
					return;
				}
				go.GetComponent<CarProps>().OnPropAttack(PropType.Mine, owner);
			} else if (go.CompareTag("Ball")) {
				go.GetComponent<Ball>().HitByExplosion(transform.position);
			}
			// Other rigidbodies that are neither cars nor the ball also set it off.
			LifeEnd();
		}
	}

	void LifeEnd() {
		Singleton<CarManager>.Instance.MissileExplosion(mTransform.position);
		PoolManager.Pools["Particle"].Spawn("baoza", transform.position); 
		Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
	}
}
