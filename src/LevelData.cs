[System.Serializable]
public class LevelData{
	///<summary>比赛类型 0-足球 1-射球 2-死亡竞赛</summary>
	public int gametype;
	///<summary>赛场 1-4</summary>
	public int pitch;
	///<summary>蓝队人数</summary>
	public int blue;
	///<summary>红队人数</summary>
	public int red;
	///<summary>对手NPC 队员表编号 从1开始</summary>
	public int npc1;
	public int npc2;
	public int npc3;
	///<summary>对手生命</summary>
	public int levelhp;
	///<summary>对手速度</summary>
	public int levelspeed;
	///<summary>任务2 任务表编号 从1开始</summary>
	public int mission2;
	///<summary>任务2数值</summary>
	public int v2;
	///<summary>任务3 任务表编号 从1开始</summary>
	public int mission3;
	///<summary>任务3数值</summary>
	public int v3;
	//* 剧情关卡
	public static LevelData[] LoadData()
	{
		return (LevelData[])CSVReader.GetObects(typeof(LevelData), "Assets/csv/level.csv");
	}
}
