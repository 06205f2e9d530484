/*
 * Reports car-to-car contact: when a car of another team enters this trigger, that car's OnHit is
 * called with this car as the hitter, and an impact effect appears if a player car is involved.
 */
using UnityEngine;

/// <summary>
/// 车辆碰撞区域
/// </summary>
public class CarTrigger : MonoBehaviour
{
	private CarBase mController;

	void Start()
	{
		mController = collider.attachedRigidbody.GetComponent<CarBase>();
	}

	public void OnTriggerEnter(Collider c)
	{
		if (mController == null) {
			return;
		}
		// A car that died in this very frame can still deliver its hit.
		if (mController.isDead && mController.dieFrame != Time.frameCount) {
			return;
		}

		if (Singleton<Replay>.Instance.isReplay) {
			return;
		}
		
		CarBase other = c.attachedRigidbody.GetComponent<CarBase>();
		if (other.teamColor == mController.teamColor) {
			return;
		}

		if (mController.isPlayerCar || other.isPlayerCar) {
			Transform t = PoolManager.Pools["Particle"].Spawn("zhuangqiutexiao", transform.position);
			t.parent = transform;
		}

		other.OnHit(mController);
	}
}
