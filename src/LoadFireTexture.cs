/*
 * Loads one of ten fire textures, by index, onto the shared material, starting with the player's
 * saved fire ID in Awake.
 */
using UnityEngine;

public class LoadFireTexture : MonoBehaviour {
	string[] fireTexture = new string[]{"YanTexture/huoyan01", "YanTexture/huoyan02","YanTexture/huoyan03","YanTexture/huoyan04", 
		"YanTexture/huoyan05","YanTexture/huoyan06", "YanTexture/huoyan07","YanTexture/huoyan08", "YanTexture/huoyan09",
		"YanTexture/huoyan010"};
	
	int currentId = -1;
	
	public void Awake(){
		int id = Singleton<GameDataManager>.Instance.playerData.fireID;
		LoadTexture(id);
	}
	
	public void LoadTexture(int id){
		// A repeated index does nothing, and because currentId starts at -1 the first call always
		// loads.
		if(currentId == id){
			return;
		}
		renderer.sharedMaterial.mainTexture = Resources.Load(fireTexture[id]) as Texture;
		currentId = id;
	}
}
