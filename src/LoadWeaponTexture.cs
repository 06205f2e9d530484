/*
 * Loads one of ten weapon textures onto the shared material by index, starting with the player's
 * saved weapon ID in Awake, and skips a repeated index.
 */
using UnityEngine;

public class LoadWeaponTexture : MonoBehaviour {

	/// <summary>
	/// Index order is not file order: id 1 loads wuqi04 and id 4 loads wuqi05.
	/// </summary>
	string[] texturePath = new string[]{"WuQi/wuqi01", "WuQi/wuqi04", "WuQi/wuqi07", "WuQi/wuqi10", "WuQi/wuqi05", "WuQi/wuqi02","WuQi/wuqi03","WuQi/wuqi09",
		"WuQi/wuqi06",  "WuQi/wuqi08"};
	
	int currentId = -1;
	
	public void Awake(){
		int id = Singleton<GameDataManager>.Instance.playerData.weaponID;
		LoadTexture(id);
	}
	
	public void LoadTexture(int id){
		if(currentId == id){
			return;
		}
		renderer.sharedMaterial.mainTexture = Resources.Load(texturePath[id]) as Texture;
		currentId = id;
	}
}
