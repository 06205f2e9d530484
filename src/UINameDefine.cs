/*
 * Static lookup tables for team logos, default player names and small logos, read by index.
 */
using UnityEngine;

public class UINameDefine {
	
	// icon sprite
	public static string[] myTeamSprites = {"m1", "m2", "m3"};
	public static string[] playerNameDefault = {"A.K", "Microwave", "Captain"};
	public static string[] myTeamSmallSprites = { "duibiaoxiaotu1", "duibiaoxiaotu2", "duibiaoxiaotu3" };
	
	//获取战队名
	public static string GetMyTeamLogoName(int idx){
		// Each array has three entries, so idx must be 0, 1 or 2.
		return myTeamSprites[idx];
	}
	
	// 获取默认名字
	public static string GetMyName(int idx){
		return playerNameDefault[idx];
	}
	public static string GetMyTeamSmallLogo(int idx){
		return myTeamSmallSprites[idx];
	}
}
