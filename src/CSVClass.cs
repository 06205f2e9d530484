/*
 * Defines row types for CSV configuration tables: vehicle equipment, shooting-mode weapons and
 * instruments, lucky-wheel prizes, team members, team paint and player levels. Each type has a
 * static LoadData that passes its own type and a fixed asset path to CSVReader.GetObects, then
 * casts the result to an array of that type. PlayerLevelData also turns its rows into running
 * totals, so that each level row holds every bonus and all battle power gained up to that level.
 */
using UnityEngine;
using System.IO.Compression;
using System.Diagnostics;
[System.Serializable]
public class DecorData{
	///<summary>名称 totalunit配置名 equip_name自己选择的装备</summary>
	public string name;
	///<summary>生命</summary>
	public int hp;
	///<summary>速度</summary>
	public int speed;
	///<summary>油量</summary>
	public int max_fuel;
	///<summary>每秒耗油</summary>
	public int s_fuel;
	///<summary>战斗力</summary>
	public int bp;
	///<summary>升级所增加的战斗力</summary>
	public int cost;
	///<summary>升级所需的零件数量</summary>
	public int unit;
	///<summary>特殊</summary>
	public string special;
	//* 装备 - 车饰
	public static DecorData[] LoadData()
	{
		// The cast only succeeds if GetObects returns a real DecorData[]; a plain object[] would
		// throw InvalidCastException here, not later where the array is used.
		return (DecorData[])CSVReader.GetObects(typeof(DecorData), "Assets/csv/equip_decor.csv");
	}
}
[System.Serializable]
public class RocketData{
	///<summary>名称 totalunit配置名 equip_name自己选择的装备</summary>
	public string name;
	///<summary>生命</summary>
	public int hp;
	///<summary>速度</summary>
	public int speed;
	///<summary>油量</summary>
	public int max_fuel;
	///<summary>每秒耗油</summary>
	public int s_fuel;
	///<summary>战斗力</summary>
	public int bp;
	///<summary>升级所增加的战斗力</summary>
	public int cost;
	///<summary>升级所需的零件数量</summary>
	public int unit;
	///<summary>特殊</summary>
	public string special;
	//* 装备 - 火箭
	public static RocketData[] LoadData()
	{
		return (RocketData[])CSVReader.GetObects(typeof(RocketData), "Assets/csv/equip_rocket.csv");
	}
}
[System.Serializable]
public class TyreData{
	///<summary>名称 totalunit配置名 equip_name自己选择的装备</summary>
	public string name;
	///<summary>生命</summary>
	public int hp;
	///<summary>速度</summary>
	public int speed;
	///<summary>油量</summary>
	public int max_fuel;
	///<summary>每秒耗油</summary>
	public int s_fuel;
	///<summary>战斗力</summary>
	public int bp;
	///<summary>升级所增加的战斗力</summary>
	public int cost;
	///<summary>升级所需的零件数量</summary>
	public int unit;
	///<summary>特殊</summary>
	public string special;
	//* 装备 - 轮胎
	public static TyreData[] LoadData()
	{
		return (TyreData[])CSVReader.GetObects(typeof(TyreData), "Assets/csv/equip_tyre.csv");
	}
}
[System.Serializable]
public class InstrumentData{
	///<summary>名称 totalunit配置名 equip_name自己选择的装备</summary>
	public string name;
	///<summary>说明</summary>
	public string describe;
	///<summary>升级所增加的战斗力</summary>
	public int cost;
	///<summary>升级所需的零件数量</summary>
	public int unit;
	//* 射击（铁桶） - 仪器
	public static InstrumentData[] LoadData()
	{
		// Same loading pattern as the equipment tables, but these rows carry only a name, a
		// description, an upgrade cost and a parts count.
		return (InstrumentData[])CSVReader.GetObects(typeof(InstrumentData), "Assets/csv/instrument.csv");
	}
}
[System.Serializable]
public class WeaponData{
	///<summary>名称 totalunit配置名 equip_name自己选择的装备</summary>
	public string name;
	///<summary>说明</summary>
	public string describe;
	///<summary>升级所增加的战斗力</summary>
	public int cost;
	///<summary>升级所需的零件数量</summary>
	public int unit;
	//* 射击（铁桶） - 武器
	public static WeaponData[] LoadData()
	{
		return (WeaponData[])CSVReader.GetObects(typeof(WeaponData), "Assets/csv/weapon.csv");
	}
}
[System.Serializable]
public class LuckyWheelData{
	///<summary>道具类型 50001-核心额外奖励 50002-玩家等级经验奖励 50003-战队经验奖励 50004-最高铜钱值奖励 其他-道具奖励</summary>
	public string type;
	///<summary>转盘位置编号 从左到右 从小到大</summary>
	public int sequence;
	///<summary>数量下限</summary>
	public int min_amount;
	///<summary>数量上限</summary>
	public int max_amount;
	///<summary>道具概率权重</summary>
	public float weight;
	///<summary>特殊数量光芒</summary>
	public int light;
	//* UI界面 - 转盘
	public static LuckyWheelData[] LoadData()
	{
		LuckyWheelData[] d = (LuckyWheelData[])CSVReader.GetObects(typeof(LuckyWheelData), "Assets/csv/luckywheel.csv");
		return d;
	}
}
[System.Serializable]
public class TeamMemberData{
	///<summary>成员名字</summary>
	public string name;
	///<summary>拥有车 totalunit编号</summary>
	public int equip_car;
	///<summary>轮胎 totalunit编号</summary>
	public int equip_tyre;
	///<summary>火箭 totalunit编号</summary>
	public int equip_rocket;
	///<summary>车饰 totalunit编号</summary>
	public int equip_decor;
	//* 成员包括服务器NPC
	public static TeamMemberData[] LoadData()
	{
		return (TeamMemberData[])CSVReader.GetObects(typeof(TeamMemberData), "Assets/csv/teammember.csv");
	}
}
[System.Serializable]
public class FireData{
	///<summary>类型名 totalunit名称</summary>
	public string name;
	///<summary>战斗力</summary>
	public int bp;
	///<summary>升级所增加的战斗力</summary>
	public int cost;
	///<summary>升级所需的零件数量</summary>
	public int unit;
	//* 装备 - 队伍喷漆
	public static FireData[] LoadData()
	{
		return (FireData[])CSVReader.GetObects(typeof(FireData), "Assets/csv/equip_color.csv");
	}
}
[System.Serializable]
public class PlayerLevelData{
	///<summary>升级所需（本等级能升到下一等级所需的值）</summary>
	public int next_exp;
	///<summary>属性类型 1-初始油量 2-每秒回血 3-复活时间 4-油路容量 5-武器攻击力 6-开火间隔 7-燃料采集 8-铜钱采集</summary>
	public int tpye;
	///<summary>本等级越级所需的战斗力</summary>
	public int bp;
	///<summary>本等级加成数值</summary>
	public float v;
	///<summary>描述</summary>
	public string content;
	
	/// <summary>
	/// Cumulative bonus per attribute, indexed by tpye - 1 (tpye 1..8 maps to slots 0..7). LoadData
	/// fills it from the rows; the Get* accessors below read it.
	/// </summary>
	public float[] typeValue = new float[8] ;
	//* 升级数据
	public static PlayerLevelData[] LoadData()
	{
		// Rows must come in ascending level order, because the loop below adds each row onto the
		// totals of the row before it.
		PlayerLevelData[] d= (PlayerLevelData[])CSVReader.GetObects(typeof(PlayerLevelData), "Assets/csv/playerlevel.csv");
		// Running total of the per-row bp values; each row's bp is overwritten with the total so
		// far.
		int bp = 0;
		for(int i=0;i<d.Length;++i)
		{
			if(i!=0)
			{
				// Each row starts from a copy of the previous row's totals, so a level inherits
				// every earlier bonus. The values are copied, not the array reference, so earlier
				// rows keep their own totals.
				System.Array.Copy(d[i-1].typeValue,d[i].typeValue,d[i].typeValue.Length);
			}
			int id = d[i].tpye;
			// Only the attribute named by this row grows. A tpye outside 1..8 throws
			// IndexOutOfRangeException. Example: row 0 has tpye 1, v 10 and row 1 has tpye 5, v 2,
			// so row 1 ends with typeValue [10,0,0,0,2,0,0,0].
			d[i].typeValue[id-1] += d[i].v;
			bp += d[i].bp;
			// Example: bp values of 100 and 50 in two rows become 100 and 150.
			d[i].bp = bp;
			// Logs the description of every row each time the table loads.
			UnityEngine.Debug.Log("!! PlayerLevelData LoadData ==="+d[i].content);
		}
		return d;
	}
	
	
	
	
	/// <summary>
	/// Slot 0 holds tpye 1. Each accessor below reads slot tpye - 1 for its attribute, as
	/// accumulated up to this level.
	/// </summary>
	public float GetInitFuel()
	{
		return typeValue[0];
	}
	
	public float GetHpRecover()
	{
		return typeValue[1];
	}
	
	public float GetReviveTime()
	{
		return typeValue[2];
	}
	
	public float GetMaxFuel()
	{
		return typeValue[3];
	}
	public float GetWaponDamage()
	{
		return typeValue[4];
	}
	public float GetWeaponTime()
	{
		return typeValue[5];
	}
	public float GetFuelRecover()
	{
		return typeValue[6];
	}
	public float GetCoinGet()
	{
		return typeValue[7];
	}
}
