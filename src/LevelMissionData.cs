/// <summary>
/// One levelmission.csv row: the mission text, where {0} takes LevelData's v2 or v3.
/// </summary>
[System.Serializable]
public class LevelMissionData{
	///<summary>任务说明 {0}为任务数值</summary>
	public string mission;
	//* 关卡任务 编号从1开始
	public static LevelMissionData[] LoadData()
	{
		return (LevelMissionData[])CSVReader.GetObects(typeof(LevelMissionData), "Assets/csv/levelmission.csv");
	}
}
