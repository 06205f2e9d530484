/*
 * Manages a car's weapon props: a default weapon taken from player data, with a limited number of
 * uses that refills after a cooldown, and pickups that replace it until they are used up. Start
 * chooses the default, OnGetProp swaps in a pickup, and UseCurrentProp spends one use, dispatching
 * through UseProp to the effect methods and then falling back to the default or starting the
 * cooldown when the count reaches zero. The same component takes hits through OnPropAttack and
 * runs timed effects (shield, ice, spike, solid door, time stop) as named coroutines, which a
 * repeat trigger restarts instead of stacking.
 */
using System;
using UnityEngine;
using System.Collections;

public class CarProps : MonoBehaviour
{
	public int numberOfProp;
	internal bool isUsingDefault;
	internal PropType defaultProp;
	internal bool isDefaultInCD;
	public int defaultPropNum;

	[NonSerialized]
	public PropType currentProp = PropType.Missile;
	[NonSerialized]
	internal float propCD = 5.0f;

	private CarBase controller;
	private bool isUserControl;
	private Transform mTransform;

	private int weaponNumExt;

	/// <summary>
	/// Parallel to propTimeCDArr, and the player's weaponID indexes both, so it must lie in 0..9;
	/// for example index 0 gives Missile with a 15 second cooldown, and index 8 gives SolidDoor
	/// with 30.
	/// </summary>
	private PropType[] propTypesArr = new PropType[] {
		PropType.Missile,
		PropType.Shield,
		PropType.Wave,
		PropType.Spike,
		PropType.Ice,
		PropType.Mine,
		PropType.Claw,
		PropType.SeekMissile,
		PropType.SolidDoor,
		PropType.TimeStop
	};
	
	private float[] propTimeCDArr = new float[] {
		15f,
		15f,
		15f,
		15f,
		15f,
		15f,
		10f,
		15f,
		30f,
		20f,
	};
	
	void Awake()
	{
		mTransform = transform;
	}

	void Start()
	{
		// Every other method dereferences controller, so without a CarBase the component disables
		// itself.
		controller = GetComponent<CarBase>();
		if (controller == null) {
			enabled = false;
			return;
		}

		isUserControl = controller.isPlayerCar;
		
		// Only the player car gets a default weapon; other cars keep Missile with a count of zero,
		// so they can fire only after OnGetProp.
		if (isUserControl) {
			// With orID 9, damageRatio doubles the missile, mine and wave damage this car receives
			// in OnPropAttack.
			if (Singleton<GameDataManager>.Instance.playerData.orID == 9) {
				damageRatio = 2f;
			}

			if (Singleton<GameDataManager>.Instance.playerData.orID == 10) {
				weaponNumExt = 2;
			}
			
			int index = Singleton<GameDataManager>.Instance.playerData.weaponID;
			defaultProp = propTypesArr[index];
			propCD = propTimeCDArr[index];

			if (controller.weapnCDTime) {
				propCD *= 0.5f;
			}
			
			if (defaultProp == PropType.Missile) {
				defaultPropNum = 3;
				
			} else {
				defaultPropNum = 1;
			}

			// Example: weaponID 0 with weapnCDTime and orID 10 gives Missile, a propCD of 15 × 0.5
			// = 7.5 seconds, and 3 + 2 = 5 uses.
			defaultPropNum += weaponNumExt;

			SetDefaultProp();
			
			GameManager.instance.gameWin.SetPropType(currentProp, numberOfProp);
		}
	}

	public void SetDefaultProp()
	{
		currentProp = defaultProp;
		// Switching back while the cooldown still runs leaves zero uses and resumes the HUD
		// countdown from the shared endTime; StartPropCD refills the count when the cooldown ends.
		if (isDefaultInCD) {
			numberOfProp = 0;
			if (isUserControl) {
				GameManager.instance.gameWin.StartCD(endTime, propCD);
			}
		} else {
			numberOfProp = defaultPropNum;
		}
		isUsingDefault = true;
	}

	public void OnGetProp(PropType prop)
	{
		// Speed balls only add boost and leave the held weapon alone; any other type replaces the
		// current weapon, even an unspent default, and is marked as a pickup so that running out
		// returns to the default.
		switch (prop) {
			case PropType.SpeedBallSmall:
				controller.AddBoost(10.0f);
				if (controller.isPlayerCar) {
					Singleton<AudioManager>.Instance.PlayPropSfx(PropType.SpeedBallSmall);
				}
				break;
			case PropType.SpeedBallBig:
				controller.AddBoost(100.0f);
				if (controller.isPlayerCar) {
					Singleton<AudioManager>.Instance.PlayPropSfx(PropType.SpeedBallBig);
				}
				break;
			default:
				if (controller.isPlayerCar) {
					Singleton<AudioManager>.Instance.GetWeapon();
				}
		
				isUsingDefault = false;
				
				if (prop == PropType.Missile) {
					numberOfProp = 3;
					
				} else {
					numberOfProp = 1;
				}
				
				currentProp = prop;
				if (isUserControl) {
					GameManager.instance.gameWin.SetPropType(currentProp, numberOfProp);
				}
				break;
		}
	}

	/// <summary>
	/// 判断是否可以使用道具
	/// </summary>
	bool CanUseProp()
	{
		// Also false while the default weapon is cooling down, because its count is zero then.
		return (currentProp != PropType.NULL && numberOfProp > 0 && !controller.isDead);
	}

	public void UseProp(PropType type)
	{
		// Sound and the usage counter apply only to the player car; a type with no case below does
		// nothing beyond them.
		if (controller.isPlayerCar) {
			Singleton<AudioManager>.Instance.PlayPropSfx(type);
			controller.carData.useWeapons++;
		}
		
		switch (type) {
			case PropType.Shield:
				UseShield();
				break;

			case PropType.Missile:
				FireMissile();
				break;
			case PropType.Ice:
				UseIce();
				break;
			case PropType.Wave:
				UseWave();
				break;
			case PropType.Spike:
				UseSpike();
				break;
			case PropType.Claw:
				UseClaw();
				break;
			case PropType.Mine:
				SetMine();
				break;
			case PropType.SolidDoor:
				SetSolidDoor();
				break;
			case PropType.SeekMissile:
				FireSeekMissile();
				break;
			case PropType.TimeStop:
				UseTimeStop();
				break;
		}
	}

	public bool UseCurrentProp()
	{
		if (!CanUseProp()) {
			return false;
		}
		
		UseProp(currentProp);
		numberOfProp--;

		// A spent pickup hands back to the default, which may itself still be cooling down, while
		// a spent default starts the cooldown coroutine.
		if (numberOfProp == 0) {
			if (!isUsingDefault) {
				SetDefaultProp();
			} else {
				StartCoroutine(StartPropCD());
			}
		}

		if (isUserControl) {
			GameManager.instance.gameWin.SetPropType(currentProp, numberOfProp);
		}
		return false;
	}

	/// <summary>
	/// Set by StartPropCD and read by SetDefaultProp, which hands it to the HUD when the default
	/// returns mid-cooldown.
	/// </summary>
	private float endTime = 0.0f;
	IEnumerator StartPropCD()
	{
		// A second call during the cooldown keeps the existing endTime, so overlapping coroutines
		// all finish at the same moment instead of extending it.
		if (!isDefaultInCD) {
			isDefaultInCD = true;
			endTime = Time.time + propCD;
			if (isUserControl) {
				GameManager.instance.gameWin.StartCD(endTime, propCD);
			}
		}

		while (Time.time < endTime) {
			yield return null;
		}
		
		isDefaultInCD = false;
		// If a pickup was taken during the cooldown, the count belongs to the pickup and is left
		// alone; SetDefaultProp later restores the full default count because isDefaultInCD is
		// false by then.
		if (isUsingDefault) {
			numberOfProp = defaultPropNum;
			if (isUserControl) {
				GameManager.instance.gameWin.DisableCD();
			}
		}
	}

	//被道具击打
	public void OnPropAttack(PropType type, GameObject user)
	{
		if (controller.isDead) {
			return;
		}
		
		// An active shield blocks every prop type here, ice and time stop included.
		if (isShield) {
			return;
		}

		switch (type) {
			case PropType.Missile:
				// Example: with damageRatio 2 a missile deals 2000, a mine 2400 and a wave 400.
				controller.carHealth.OnDamage(1000 * damageRatio, user.GetComponent<CarBase>());
				break;

			case PropType.Mine:
				controller.carHealth.OnDamage(1200 * damageRatio, user.GetComponent<CarBase>());
				break;

			case PropType.Ice:
				if (controller.isPlayerCar) {
					Singleton<AudioManager>.Instance.PlayPropSfx(type);
				}
				controller.carProps.OnIce();
				break;

			case PropType.Wave:
				controller.carHealth.OnDamage(200 * damageRatio, user.GetComponent<CarBase>());
				controller.OnWave(user.transform.position);
				break;

			case PropType.Claw:
				OnClaw(user);
				break;
			case PropType.TimeStop:
				controller.carProps.OnTimeStop();
				break;
		}
	}

	public void DiscardProp()
	{
		currentProp = PropType.NULL;
		numberOfProp = 0;
	}
	
	//护盾相关======================================
	internal bool isShield = false;
	public Transform shieldPos;
	private GameObject shieldObj;

	public void UseShield()
	{
		// A repeat use only restarts the timer and keeps the shield object from the first use;
		// stopping by name works because the coroutine is also started by name.
		if (isShield) {
			StopCoroutine("ShieldSeq");
		} else {
			//生成盾的特效
			shieldObj = Singleton<PropsSystem>.Instance.GetShield();
			
			if (shieldObj) {
				shieldObj.transform.parent = shieldPos;
				shieldObj.transform.localPosition = Vector3.zero;
				shieldObj.transform.localEulerAngles = Vector3.zero;
				shieldObj.transform.localScale = Vector3.one;
			}
			isShield = true;
		}

		StartCoroutine("ShieldSeq");
	}

	IEnumerator ShieldSeq()
	{
		// The duration comes from PropsSystem, with 0.5 passed instead of 0 when weapnEffectTime
		// is set; ice, spike, solid door and time stop use the same pattern.
		float time = PropsSystem.GetPropTime(PropType.Shield, (controller.weapnEffectTime ? 0.5f : 0f));
		yield return Yielder.GetWaitForSeconds(time);
		
		HideShield();
	}

	public virtual void HideShield()
	{
		if (!isShield) {
			return;
		}

		isShield = false;

		if (shieldObj) {
			Singleton<PropsSystem>.Instance.DestoryProp(shieldObj);
			shieldObj = null;
		}
	}

	public Transform missilePos;	//导弹发射点
	public void FireMissile()
	{
		GameObject missileObj = Singleton<PropsSystem>.Instance.GetMissile();
		missileObj.transform.position = missilePos.position;
		// Keeps only the yaw of the launch point, so the missile starts level whatever the car's
		// pitch or roll.
		Vector3 vector = missilePos.eulerAngles;
		vector.z = vector.x = 0f;
		missileObj.transform.eulerAngles = vector;
		
		SimpleMissile missileScript = missileObj.GetComponent<SimpleMissile>();
		missileScript.Init(gameObject);	//传入发射者信息
	}

	//冰效果============================
	internal bool isIcing = false;
	private GameObject iceObj;

	public void OnIce()
	{
		// A hit while already frozen only restarts the timer; iceObj is reused if one is still
		// held.
		if (isIcing) {
			StopCoroutine("IceSeq");
		} else {
			//generate Ice Prop
			controller.OnIce();
			if (controller.isPlayerCar) {
				GameManager.instance.gameWin.ShowIce(true);
			}
			isIcing = true;
			
			if (iceObj == null) {
				iceObj = Singleton<PropsSystem>.Instance.GetIce();
			}
			
			if (iceObj) {
				iceObj.transform.parent = mTransform;
				iceObj.transform.localPosition = new Vector3(0f, 0.3f, 0f);
				iceObj.transform.localEulerAngles = Vector3.zero;
				iceObj.transform.localScale = Vector3.one;
			}
		}
		
		StartCoroutine("IceSeq");
	}

	void StopIcing()
	{
		if (controller.isPlayerCar) {
			GameManager.instance.gameWin.ShowIce(false);
		}
		controller.StopIcing();
		isIcing = false;
		if (iceObj) {
			Singleton<PropsSystem>.Instance.DestoryProp(iceObj);
			iceObj = null;
		}
	}
	
	IEnumerator IceSeq()
	{
		float time = PropsSystem.GetPropTime(PropType.Ice, (controller.weapnEffectTime ? 0.5f : 0f));
		yield return Yielder.GetWaitForSeconds(time);
		
		StopIcing();

		if (controller.isPlayerCar) {
			PoolManager.Pools["Particle"].Spawn("WeaponEffect", transform.position);
		}
	}

	public void UseIce()
	{
		ShowWave();

		// Freezes living rival cars and active balls within 30 units, comparing squared distances
		// with 900 so no square root is needed.
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(controller.teamColor);
		Vector3 myPos = mTransform.position;
		for (int i = 0; i < cars.Length; i++) {
			if (cars[i] == null || cars[i].isDead) {
				continue;
			}

			Vector3 rivalPos = cars[i].mTransform.position;
			Vector3 offset = rivalPos - myPos;
			if (offset.sqrMagnitude < 30f * 30f) {
				//对方受到撞击
				cars[i].carProps.OnPropAttack(PropType.Ice, gameObject);
			}
		}

		BetterList<Transform> balls = Singleton<PitchManager>.Instance.GetActiveBall();
		for (int i = 0; i < balls.size; ++i) {
			Transform ball = balls.buffer[i];
			Vector3 pos = ball.position;
			if ((pos - myPos).sqrMagnitude < 30f * 30f) {
				// RequireReceiver makes Unity log an error for a ball without an OnIce handler.
				ball.SendMessage("OnIce", SendMessageOptions.RequireReceiver);
			}
		}
	}

	public void UseWave()
	{
		ShowWave();

		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(controller.teamColor);
		Vector3 myPos = mTransform.position;
		for (int i = 0; i < cars.Length; i++) {
			if (cars[i] == null || cars[i].isDead) {
				continue;
			}
			
			Vector3 rivalPos = cars[i].mTransform.position;
			float distSq = (rivalPos - myPos).sqrMagnitude;
			if (distSq < 30f * 30f) {
				// Farther rivals are hit later; the squared distance as a fraction of 900 chooses
				// the delay.
				float delayTime = GetWaveDelayTime(distSq / (30f * 30f));
				StartCoroutine(UseWaveDelay(delayTime, cars[i].carProps));
			}
		}
	}

	float GetWaveDelayTime(float ratio)
	{
		// Halves the ratio and buckets it into 0.1 to 0.5 seconds; e.g. a rival 15 units away
		// gives 225/900 = 0.25, halved 0.125, so 0.1 s, while 29 units gives 0.934, halved 0.467,
		// so 0.5 s.
		float distSq = 0.5f * ratio;
		if (distSq < 0.15f) {
			return 0.1f;
		} else if (distSq < 0.25f) {
			return 0.2f;
		} else if (distSq < 0.35f) {
			return 0.3f;
		} else if (distSq < 0.45f) {
			return 0.4f;
		} else {
			return 0.5f;
		}
	}

	IEnumerator UseWaveDelay(float time, CarProps carProp)
	{
		yield return Yielder.GetWaitForSeconds(time);
		
		// The target's OnPropAttack checks death and shield when the delay ends, not when the wave
		// was fired.
		carProp.OnPropAttack(PropType.Wave, gameObject);
	}

	public void ShowWave()
	{
		GameObject waveObj = Singleton<PropsSystem>.Instance.GetWave();
		// Parented one unit above the car, so the effect moves with it.
		waveObj.transform.parent = mTransform;
		waveObj.transform.localPosition = new Vector3(0, 1, 0);
		waveObj.transform.localEulerAngles = Vector3.zero;
	}

	//拖车刺=========================
	internal bool isUsingSpike = false;
	private GameObject spikeObj;

	public void UseSpike()
	{
		if (isUsingSpike) {
			StopCoroutine("SpikeSeq");	//暂停时间错(置0并重新开始)
		} else {
			spikeObj = Singleton<PropsSystem>.Instance.GetSpike();
			Transform tr = spikeObj.transform;
			tr.parent = mTransform;
			tr.localPosition = Vector3.zero;
			// Sets the world rotation, not the local one, so at spawn the spike ignores the car's
			// heading.
			tr.rotation = Quaternion.identity;
			
			isUsingSpike = true;
		}

		StartCoroutine("SpikeSeq");
	}

	IEnumerator SpikeSeq()
	{
		float time = PropsSystem.GetPropTime(PropType.Spike, (controller.weapnEffectTime ? 0.5f : 0f));
		yield return Yielder.GetWaitForSeconds(time);
		
		HideSpike();
	}

	public virtual void HideSpike()
	{
		if (!isUsingSpike) {
			return;
		}
		
		isUsingSpike = false;
		if (spikeObj) {
			Singleton<PropsSystem>.Instance.DestoryProp(spikeObj);
		}
	}

	public void SetMine()
	{
		Vector3 pos = mTransform.position;
		// Drops the mine under the car at a fixed height of 1, whatever the car's own height.
		pos.y = 1f;
		
		GameObject mineObj = Singleton<PropsSystem>.Instance.GetMine();
		mineObj.transform.position = pos;

		Mine mineScript = mineObj.GetComponent<Mine>();
		mineScript.Init(gameObject);
	}

	internal bool isSolidDoor = false;

	public void SetSolidDoor()
	{
		if (isSolidDoor) {
			StopCoroutine("SolidDoorSeq");
		} else {
			isSolidDoor = true;
			// Affects the door of this car's own team colour until SolidDoorSeq reverts it.
			Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToSolid(controller.teamColor);
		}
		
		StartCoroutine("SolidDoorSeq");
	}

	IEnumerator SolidDoorSeq()
	{
		float time = PropsSystem.GetPropTime(PropType.SolidDoor, (controller.weapnEffectTime ? 0.5f : 0f));
		yield return Yielder.GetWaitForSeconds(time);
		
		HideSolidDoor();
	}

	public virtual void HideSolidDoor()
	{
		if (!isSolidDoor) {
			return;
		}
		
		isSolidDoor = false;
		Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToNormal(controller.teamColor);
	}

	public void FireSeekMissile()
	{
		GameObject missileObj = Singleton<PropsSystem>.Instance.GetSeekMissile();
		missileObj.transform.position = missilePos.position;
		missileObj.transform.eulerAngles = new Vector3(270, 0, 0);
		
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(controller.teamColor);
		Vector3 myPos = mTransform.position;

		Transform target = null;
		// Picks the nearest living rival by squared distance; with no rival left, target stays
		// null and is passed to Init as it is.
		float short_dist = 10000000;
		for (int i = 0; i < cars.Length; i++) {
			if (cars[i] == null || cars[i].isDead) {
				continue;
			}
			
			Vector3 rivalPos = cars[i].mTransform.position;
			float distSq = (rivalPos - myPos).sqrMagnitude;
			if (distSq < short_dist) {
				target = cars[i].mTransform;
				short_dist = distSq;
			}
		}
		
		SeekMissile missileScript = missileObj.GetComponent<SeekMissile>();
		missileScript.Init(gameObject, target);
	}

	//抓		
	public void UseClaw()
	{
		GameObject missileObj = Singleton<PropsSystem>.Instance.GetClaw();
		missileObj.transform.position = missilePos.position;
		Vector3 vector = missilePos.eulerAngles;
		vector.z = vector.x = 0f;
		missileObj.transform.eulerAngles = vector;
		
		Claw missileScript = missileObj.GetComponent<Claw>();
		missileScript.Init(gameObject);	//传入发射者信息
	}

	public void OnClaw(GameObject clawOwner)
	{
		// Sets the velocity outright: adding direction minus the current velocity as a
		// VelocityChange leaves exactly direction. Example: an owner straight ahead on flat ground
		// gives (0,0,1), raised to (0,0.7,1), times 30 = (0,21,30).
		Vector3 direction = clawOwner.transform.position - mTransform.position;
		direction.Normalize();
		direction.y = direction.y + 0.7f;
		direction *= 30f;
		
		Vector3 velocity = rigidbody.velocity;
		rigidbody.AddForce(direction - velocity, ForceMode.VelocityChange);
	}

	public void OnTimeStop()
	{
		// A repeat hit only restarts the timer, as with ice.
		if (isTimeStoping) {
			StopCoroutine("TimeStopSeq");
		} else {
			// Reuses the controller's ice handling for the freeze, but shows the time-stop HUD and
			// spawns no ice object.
			controller.OnIce();
			if (controller.isPlayerCar) {
				GameManager.instance.gameWin.ShowTimeStop(true);
			}
			isTimeStoping = true;
		}
		
		StartCoroutine("TimeStopSeq");
	}
	
	void StopTimeStoping()
	{
		if (controller.isPlayerCar) {
			GameManager.instance.gameWin.ShowTimeStop(false);
		}
		controller.StopIcing();
		isTimeStoping = false;
	}
	
	IEnumerator TimeStopSeq()
	{
		float time = PropsSystem.GetPropTime(PropType.TimeStop, (controller.weapnEffectTime ? 0.5f : 0f));
		yield return Yielder.GetWaitForSeconds(time);
		
		StopTimeStoping();
	}

	public void UseTimeStop()
	{
		// Runs the rival query for both team colours and skips only this car; every active ball is
		// frozen, whatever its distance.
		UseTimeStop(TeamColor.Red);
		UseTimeStop(TeamColor.Blue);
		
		BetterList<Transform> balls = Singleton<PitchManager>.Instance.GetActiveBall();
		for (int i = 0; i < balls.size; ++i) {
			Transform ball = balls.buffer[i];
			Vector3 pos = ball.position;
			ball.SendMessage("OnIce", SendMessageOptions.RequireReceiver);
		}
	}

	void UseTimeStop(TeamColor teamColor)
	{
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(teamColor);
		
		for (int i = 0; i < cars.Length; i++) {
			if (cars[i] == null || cars[i].isDead || cars[i] == controller) {
				continue;
			}

			cars[i].carProps.OnPropAttack(PropType.TimeStop, gameObject);
		}
	}

	//将道具减少的倍数
	float damageRatio = 1f;
	/// <summary>
	/// Set by OnTimeStop and cleared by StopTimeStoping, so a repeat hit only restarts TimeStopSeq.
	/// </summary>
	internal bool isTimeStoping;
}
