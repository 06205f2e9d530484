/*
 * Straight missile: every physics step it clears the rigidbody's velocity and moves along its own
 * forward axis. It explodes after lifeTime seconds or when it hits something other than its owner
 * or an owner's teammate car. Init must run before the first FixedUpdate, since it fetches the
 * rigidbody.
 */
using UnityEngine;

public class SimpleMissile : MonoBehaviour {

	internal GameObject owner;
	protected Transform myTransform;
	protected Rigidbody mRigidbody;

	public float speed = 50;
	public float lifeTime = 3;

	private float spawnTime;
	private CarBase ownerCar;

	void Awake() {
		myTransform = transform;
	}

	public virtual void Init(GameObject o) {
		owner = o;
		ownerCar = o.GetComponent<CarBase>();
		spawnTime = Time.time;
		mRigidbody = rigidbody;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > spawnTime + lifeTime) {
			LifeEnd();
			return;
		}
	}

	void FixedUpdate () {
		mRigidbody.velocity = Vector3.zero;
		Move();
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
				go.GetComponent<Ball>().HitByExplosion(myTransform.position);
			}
			LifeEnd();
		}
	}

	protected virtual void Move() {
		// Inside FixedUpdate Time.deltaTime returns the fixed step, so distance per second is
		// speed; subclasses can override this path.
		myTransform.Translate(Vector3.forward * speed * Time.deltaTime); 
	}

	void LifeEnd() {
		Singleton<CarManager>.Instance.MissileExplosion(myTransform.position);
		PoolManager.Pools["Particle"].Spawn("baoza", myTransform.position);
		Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
	}
} 
