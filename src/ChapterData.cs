/// <summary>
/// One chapter.csv row per story chapter: its title and the boss car's red, green and blue, each
/// from 0 to 1.
/// </summary>
[System.Serializable]
public class ChapterData{
	///<summary>章节名</summary>
	public string title;
	///<summary>Boss车颜色 0-1</summary>
	public float color_r;
	public float color_g;
	public float color_b;
	//* 剧情章节
	public static ChapterData[] LoadData()
	{
		return (ChapterData[])CSVReader.GetObects(typeof(ChapterData), "Assets/csv/chapter.csv");
	}
}
