[System.Serializable]
public class CarItemData{
	///<summary>名称</summary>
	public string name;
	///<summary>生命</summary>
	public int hp;
	///<summary>速度</summary>
	public int speed;
	///<summary>油量</summary>
	public int max_fuel;
	///<summary>初始油量</summary>
	public int init_fuel;
	///<summary>战斗力</summary>
	public int bp;
	///<summary>价格</summary>
	public int cost;
	///<summary>货币 0-螺丝 1-钻石</summary>
	public int unit;
	///<summary>特殊</summary>
	public string special;
	//* 装备 - 车
	public static CarItemData[] LoadData()
	{
		return (CarItemData[])CSVReader.GetObects(typeof(CarItemData), "Assets/csv/car.csv");
	}
}
