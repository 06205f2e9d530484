/*
 * A projectile that flies straight ahead at a fixed speed until it hits something or its lifetime
 * runs out. It is then handed back to the props system, with an explosion effect where it stood.
 * Init must run after each spawn, since it sets the owner, the owner's car and the start time that
 * Update and the collision check read.
 */
using UnityEngine;

public class Claw : MonoBehaviour {

    public float speed = 50f;
    public float lifeTime = 5f;
    internal GameObject owner;

    private CarBase ownerCar;
    private Transform mTransform;

    private Transform target;

    private float spawnTime;

    void Awake()
    {
        mTransform = transform;
    }

    public virtual void Init(GameObject o)
    {
        owner = o;
        ownerCar = o.GetComponent<CarBase>();
        spawnTime = Time.time;
    }

	// Update is called once per frame
	void Update () {
        // Velocity is zeroed every frame so physics never carries the claw; only the Translate
        // below moves it.
        rigidbody.velocity = Vector3.zero;
        if (Time.time > spawnTime + lifeTime)
        {
            LifeEnd();
        }
        else
        {
            mTransform.Translate(Vector3.forward * speed * Time.deltaTime);
        }

	}

    void OnCollisionEnter(Collision collision)
    {
        if (!gameObject.active)
            return;

        GameObject otherObj = collision.gameObject;

        if (otherObj == owner)
            return;

        // A hit on a same-team car or on any other object has no effect, but it still ends the
        // claw below.
        if (otherObj.CompareTag("Car"))
        {
            if (otherObj.GetComponent<CarBase>().teamColor != ownerCar.teamColor)
            {
                otherObj.GetComponent<CarProps>().OnPropAttack(PropType.Claw, owner);    
            }
        }
        else if(otherObj.CompareTag("Ball"))
        {
            otherObj.GetComponent<Ball>().OnClaw(owner);
        }
        LifeEnd();
    }

    void LifeEnd()
    {
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
        PoolManager.Pools["Particle"].Spawn("baoza", mTransform.position);
    }
}
