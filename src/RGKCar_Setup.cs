using UnityEngine;

/// <summary>
/// A car's setup: its stats from the car, wheel, vent and ornament rows, and its swappable parts.
/// Each part slot holds one model, the prefab Parts/&lt;kind&gt;&lt;id&gt;.
/// </summary>
public class RGKCar_Setup : MonoBehaviour
{
	[System.Serializable]
	public class EngineSetup
	{
		/// <summary>
		/// Top speed in km/h under throttle.
		/// </summary>
		public float LimitSpeedTo = 80;
		/// <summary>
		/// Top speed in km/h that boost still pushes to.
		/// </summary>
		public float LimitNoSpeedTo = 100;
	}

	[System.Serializable]
	public class MiscFXSetup
	{
		/// <summary>
		/// Height of the name flag over the car.
		/// </summary>
		public float flagOffsetY = 3;
	}

	/// <summary>
	/// Row of car.csv.
	/// </summary>
	public int carIndex;
	public CarSize carSize;
	public RGKCar_Wheel[] Wheels;
	public Transform ventSlot;
	public Transform ornamentSlot;
	public GameObject engineFire;
	public GameObject boostFire;
	public GameObject skidMarks;
	public Transform carHeadPos;
	public Vector3 centerOfMass;
	public float steerHelper = 1;
	public EngineSetup EngineData = new EngineSetup();
	public MiscFXSetup MiscFX = new MiscFXSetup();

	internal float carBlood;
	internal float maxFuel;
	internal float initFuel;

	/// <summary>
	/// Stats and parts for a match: health, fuel and top speed are the sums of the car's and its
	/// parts' rows; the player's car shows the player's fire.
	/// </summary>
	public void SetUpCar(int wheelID, int ventID, int orID, bool isPlayer)
	{
		float[] stats = GetStats(carIndex, wheelID, ventID, orID);
		carBlood = stats[0];
		EngineData.LimitSpeedTo = stats[1];
		EngineData.LimitNoSpeedTo = stats[1] * 1.3f;
		maxFuel = stats[2];
		initFuel = Mathf.Min(CSVData.instance.carItemData[carIndex].init_fuel, maxFuel);
		SetUpShowingCar(wheelID, ventID, orID, true);
		ChageBoostFireID(isPlayer ? Singleton<GameDataManager>.Instance.playerData.fireID : 0);
		SetCenterOfMass();
	}

	/// <summary>
	/// Health, top speed and fuel tank of a car with these parts: the sums of their rows.
	/// </summary>
	public static float[] GetStats(int carIdx, int wheelID, int ventID, int orID)
	{
		CSVData data = CSVData.instance;
		CarItemData car = data.carItemData[carIdx];
		TyreData tyre = data.tyreData[wheelID - 1];
		RocketData vent = data.rocketData[ventID - 1];
		float[] stats = { car.hp + tyre.hp + vent.hp, car.speed + tyre.speed + vent.speed, car.max_fuel + tyre.max_fuel + vent.max_fuel };
		if (orID >= 1)
		{
			DecorData decor = data.decorData[orID - 1];
			stats[0] += decor.hp;
			stats[1] += decor.speed;
			stats[2] += decor.max_fuel;
		}
		return stats;
	}

	/// <summary>
	/// Parts only, for the garage; the engine flame shows when showEffect is set.
	/// </summary>
	public void SetUpShowingCar(int wheelID, int ventID, int orID, bool showEffect)
	{
		ChangeWheel(wheelID);
		ChangeVent(ventID);
		ChangeOrnament(orID);
		engineFire.SetActiveRecursively(showEffect);
		boostFire.SetActiveRecursively(false);
	}

	/// <summary>
	/// An AI car takes its health and top speed from the match's difficulty.
	/// </summary>
	public void SetAIData(float blood, float speed)
	{
		carBlood = blood;
		EngineData.LimitSpeedTo = speed;
		EngineData.LimitNoSpeedTo = speed * 1.3f;
	}

	public void ChangeWheel(int idx)
	{
		for (int i = 0; i < Wheels.Length; i++)
		{
			SwapPart(Wheels[i].transform, "Parts/Wheel" + idx);
		}
	}

	public void ChangeVent(int idx)
	{
		SwapPart(ventSlot, "Parts/Vent" + idx);
	}

	/// <summary>
	/// Ornament 0 is none.
	/// </summary>
	public void ChangeOrnament(int idx)
	{
		SwapPart(ornamentSlot, idx >= 1 ? "Parts/Or" + idx : null);
	}

	void SwapPart(Transform slot, string path)
	{
		foreach (Transform old in slot)
		{
			Destroy(old.gameObject);
		}
		Object fab = path == null ? null : Resources.Load(path);
		if (fab)
		{
			Transform part = ((GameObject)Instantiate(fab)).transform;
			part.parent = slot;
			part.localPosition = Vector3.zero;
			part.localRotation = Quaternion.identity;
		}
	}

	public void ChageBoostFireID(int id)
	{
		boostFire.GetComponent<LoadFireTexture>().LoadTexture(id);
	}

	public void SetupBoostFire()
	{
		engineFire.SetActiveRecursively(false);
		boostFire.SetActiveRecursively(true);
	}

	public void SetEngineFire()
	{
		boostFire.SetActiveRecursively(false);
		engineFire.SetActiveRecursively(true);
	}

	/// <summary>
	/// Shows or hides the wheels' models; the wheels themselves keep touching the ground.
	/// </summary>
	public void SetWheelsVisible(bool visible)
	{
		for (int i = 0; i < Wheels.Length; i++)
		{
			foreach (Transform model in Wheels[i].transform)
			{
				model.gameObject.SetActiveRecursively(visible);
			}
		}
	}

	public void StopWheel()
	{
		for (int i = 0; i < Wheels.Length; i++)
		{
			Wheels[i].isEnableWheel = false;
		}
	}

	public void SetCenterOfMass()
	{
		rigidbody.centerOfMass = centerOfMass;
	}

	public void LoadSkidMarks()
	{
		if (skidMarks)
			skidMarks.SetActiveRecursively(true);
	}
}
