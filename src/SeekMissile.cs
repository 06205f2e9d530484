/*
 * Homing missile: after Init it climbs along its forward axis to at least height 8. It then turns
 * toward the target each frame and flies at 1.5 times speed until one second after spawn. It
 * explodes on timeout, on a missing target, or on hitting a non-owner that is not a teammate car.
 */
using UnityEngine;
using System.Collections;

public class SeekMissile : MonoBehaviour {

	internal GameObject owner;
	public GameObject explosionPrefab;
	public float speed = 50;
	public float seekPrecision = 2;
	private const float lifeTime = 1;

	private CarBase ownerCar;
	private Transform mTransform;
	private Transform target;
	private float spawnTime;
	
	void Awake() {
		mTransform = transform;
	}

	public virtual void Init(GameObject o, Transform pTarget) {
		owner = o;
		ownerCar = o.GetComponent<CarBase>();
		target = pTarget;
		spawnTime = Time.time;
		StartCoroutine(MoveSeq());
	}

	IEnumerator MoveSeq() {
		float endPosY = Mathf.Max(8, mTransform.position.y + 3);
		while (mTransform.position.y < endPosY) {
			mTransform.Translate(Vector3.forward * speed * Time.deltaTime); 
			yield return null;
		}

		if (target == null) {
			LifeEnd();
			yield break;
		}

		float t = 0;
		// The one-second limit counts from spawn, so a long climb leaves less or no homing time.
		while (Time.time <= spawnTime + lifeTime) {
			Vector3 t2 = target.position;
			t2.y += 0.2f;
			Vector3 dir = t2 - mTransform.position;
			Quaternion q = Quaternion.LookRotation(dir);
			// t grows by deltaTime times seekPrecision, so with precision 2 the turn tightens
			// until, after about 0.5 s of homing, t reaches 1 and the missile faces the target
			// each frame.
			t += Time.deltaTime * seekPrecision;
			mTransform.rotation = Quaternion.Lerp(mTransform.rotation, q, t);
			mTransform.Translate(Vector3.forward * speed * Time.deltaTime * 1.5f); 
			yield return null;
		}

		LifeEnd();
	}

	void OnCollisionEnter(Collision collision) {
		if (!gameObject.active) {
			return;
		}

		GameObject go = collision.gameObject;
		if (go != owner) {
			if (go.CompareTag("Car")) {
				if (go.GetComponent<CarBase>().teamColor == ownerCar.teamColor) {
					return;
				}
				go.GetComponent<CarProps>().OnPropAttack(PropType.Missile, owner);
			} else if (go.CompareTag("Ball")) {
				go.GetComponent<Ball>().HitByExplosion(mTransform.position);
			}
			LifeEnd();
		}
	}

	void LifeEnd() {
		StopAllCoroutines();
		Singleton<CarManager>.Instance.MissileExplosion(mTransform.position);
		PoolManager.Pools["Particle"].Spawn("baoza", mTransform.position);
		Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
	}
}
