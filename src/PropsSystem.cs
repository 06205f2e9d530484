/*
 * Central prop service: it computes timed prop durations and maps prop types to sprite and box
 * names. It also spawns and despawns prop objects from the Props and PropBox pools and rolls
 * random pickups from per-pitch probability tables. Type-indexed arrays use (int)type - 3, so only
 * type values 3 to 12 have entries.
 */
using UnityEngine;

public class PropsSystem : Singleton<PropsSystem> {

	public const float Prop_Area = 30;
	public const string PoolName = "Props";

	public float shieldTime = 10;
	string[] propsSpriteName = new string[10] { "hudun_anniu", "huojian_anniu", "bingdong_anniu", "chongjibo_anniu", "dingci_anniu", 
												"gouzhua_anniu", "genzhonghuojian_anniu", "dilei_anniu", "tiemen_anniu", "shijian_anniu" };

	static public float GetPropTime(PropType type, float addRatio)	{
		float time = 0;
		switch (type) {
			case PropType.Shield:		// 护盾,不会受到道具和撞击的伤害
			case PropType.Ice:			// 冰冻,对方会暂时被冰块固定住, 被固定住的状态下会有轻微的撞击伤害
			case PropType.Spike:		// 地刺，在脚下会长出地刺，可以撞飞靠近的车辆，但也会让自己弹飞
			case PropType.SolidDoor:	// 实木门，进攻方对手会自动弹开
			case PropType.TimeStop:		// 时间停止，对手无法进攻，但自己的进攻不受影响
				time = 5;
				break;
		}
		time += Singleton<CarManager>.Instance.playerLevelData.GetWeaponTime();
		// The five listed types start at 5 and all others at 0. The level's weapon time is added
		// and the sum scaled by 1 + addRatio, so Shield with weapon time 2 and ratio 0.5 lasts
		// 10.5.
		return time + time * addRatio;
	}

	public string GetSpriteName(PropType type) {
		return propsSpriteName[(int)type - 3];
	}

	#region 道具对象管理接口
	public void DestoryProp(GameObject go) {
		PoolManager.Pools[PoolName].Despawn(go.transform);
	}

	public GameObject GetShield() {
		return PoolManager.Pools[PoolName].Spawn("Shield").gameObject;
	}

	public GameObject GetMissile() {
		return PoolManager.Pools[PoolName].Spawn("Missile").gameObject;
	}

	public GameObject GetSpike() {
		return PoolManager.Pools[PoolName].Spawn("Spike").gameObject;
	}

	public GameObject GetIce() {
		return PoolManager.Pools[PoolName].Spawn("Ice").gameObject;
	}

	public GameObject GetWave() {
		return PoolManager.Pools[PoolName].Spawn("Wave").gameObject;
	}

	public GameObject GetMine() {
		return PoolManager.Pools[PoolName].Spawn("Mine").gameObject;
	}

	public GameObject GetSeekMissile() {
		return PoolManager.Pools[PoolName].Spawn("SeekMissile").gameObject;
	}

	public GameObject GetClaw() {
		return PoolManager.Pools[PoolName].Spawn("Claw").gameObject;
	}
	#endregion

	#region 道具箱接口
	float[] probability_normal1 = new float[10] { 0.1f,0.25f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.05f,0 };
	float[] probability_normal2 = new float[10] { 0.1f,0.2f,0.1f,0.15f,0.1f,0.1f,0.1f,0.1f,0.05f,0 };
	float[] probability_sp1 = new float[10] { 0.05f,0.2f,0.1f,0.15f,0.05f,0.15f,0.1f,0.15f,0.05f,0 };
	float[] probability_sp2 = new float[10] { 0.2f,0.3f,0,0.15f,0,0.2f,0.15f,0,0,0 };

	public PropType GenRandomProp() {
		float[] probability = null;
		// PitchIdx 1 to 4 select the tables; each sums to 1.
		switch (GlobalData.PitchIdx) {
			case 1: probability = probability_normal1; break;
			case 2: probability = probability_normal2; break;
			case 3: probability = probability_sp1; break;
			case 4: probability = probability_sp2; break;
		}
		float f = Random.value;
		int retIdx = 0;
		float sum = 0;
		for (int i = 0; i < 10; i++) {
			sum += probability[i];
			// Picks the first index whose running sum reaches f; with normal1 and f 0.4 the sums
			// go 0.1, 0.35, 0.45, giving index 2 and type value 5. A zero entry after index 0 can
			// never be chosen, including the last one in every table.
			if (sum >= f) {
				retIdx = i;
				break;
			}
		}

		return (PropType)(retIdx+3);
	}

	public Transform GetPropBox(PropType type) {
		string[] typeName = new string[10] { "Prop_Shield", "Prop_Missile", "Prop_Ice", "Prop_Wave", "Prop_Spike",
																"Prop_Claw", "Prop_SeekMissile", "Prop_Mine",
																"Prop_SolidDoor", "Prop_TimeStop" };
		int idx = ((int)type) - 3;
		return PoolManager.Pools["PropBox"].Spawn(typeName[idx]);
	}

	public void DestoryPropBox(Transform t) {
		PoolManager.Pools["PropBox"].Despawn(t);
	}
	#endregion
}
