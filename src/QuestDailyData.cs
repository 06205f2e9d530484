/// <summary>
/// Rows of the daily quest table, which CSVReader reads from a CSV file and returns as an array of
/// this type.
/// </summary>
[System.Serializable]
public class QuestDailyData{
	///<summary>任务说明 {0}为目标数值</summary>
	public string content;
	///<summary>任务类型 QuestType</summary>
	public int type;
	///<summary>目标数值</summary>
	public int value;
	///<summary>奖励螺丝</summary>
	public int reward;
	//* 每日任务
	public static QuestDailyData[] LoadData()
	{
		return (QuestDailyData[])CSVReader.GetObects(typeof(QuestDailyData), "Assets/csv/quest_daily.csv");
	}
}
