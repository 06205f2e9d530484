using UnityEngine;

public class Util
{
	static bool counted;

	/// <summary>
	/// How many times the game has been started, kept in PlayerPrefs; this start is counted on the
	/// first read.
	/// </summary>
	public static int OpenGameCnt
	{
		get
		{
			if (!counted)
			{
				counted = true;
				PlayerPrefs.SetInt("OpenGameCnt", PlayerPrefs.GetInt("OpenGameCnt", 0) + 1);
			}
			return PlayerPrefs.GetInt("OpenGameCnt", 0);
		}
	}
}
