/*
 * Prepares a pitch's scene objects and answers spawn queries. Start fills slot arrays from the
 * descendants of root transforms and parents one prefab instance at each slot; GlobalData.PitchIdx
 * and quality pick the roots, and nothing is placed during the tutorial. The door methods move a
 * goal between a solid layer and its normal layer, and both colors share one saved layer value.
 * Respawn lookups map a car index through a rotating slot table, while GetRandomPos returns the
 * first slot with no car near it.
 */
using UnityEngine;

public class PitchInfo : MonoBehaviour {
	public Transform[] blueRespawnPos;
	public Transform[] redRespawnPos;
	
	internal Transform[] smallSpeedSphere;
	internal Transform[] bigSpeedSphere;
	internal Transform[] propPos;
	internal Transform[] liftPos;			// 升降机放置在的位置
	
	public Transform smallSpeedSphereRoot;
	public Transform bigSpeedSphereRoot;
	public Transform propSphereRoot;
	public Transform liftRoot;
	
	public Transform lightTrans;			// 伪light
	
	public Transform deathBigRoot;
	public Transform deathPropRoot;
	
	public Transform smallSpeedPrefab;
	public Transform bigSpeedPrefab;
	public Transform propPrefab;
	public Transform liftPrefab;
	
	public GameObject redDoor;
	public GameObject blueDoor;
	public string solidDoorLayer;
	public SolidDoor redSolidDoor;
	public SolidDoor blueSolidDoor;
	public GameObject redDoorCollider;
	public GameObject blueDoorCollider;
	
	/// <summary>
	/// Maps car index 0..2 to a respawn slot, and ResetInitPos rotates it; slot 4 means each
	/// respawn array needs at least five entries.
	/// </summary>
	int[] carInitPos = {4,1,2};
	private int defaultDoorLayer;				// 默认的门口层级
	
	public void HideLight(){
		if(lightTrans){
			lightTrans.gameObject.active = false;
		}
	}
	
	public void StartMoveLight(){
		lightTrans.GetComponent<TweenScale>().PlayForward();
	}
	
	// 改变门为立场耐撞击的方式
	public void ChangeDoorToSolid(TeamColor color){
		if(color == TeamColor.Red){
			// Saves the layer before overwriting it; one field serves both colors, so the last
			// solid call decides what ChangeDoorToNormal restores.
			defaultDoorLayer = redDoor.layer;
			SetLayer(redDoor, LayerMask.NameToLayer(solidDoorLayer));
			redSolidDoor.CloseDoor();
			redDoorCollider.active = false;
		}
		else{
			defaultDoorLayer = blueDoor.layer;
			SetLayer(blueDoor, LayerMask.NameToLayer(solidDoorLayer));
			blueSolidDoor.CloseDoor();
			blueDoorCollider.active = false;
		}
	}
	
	public void ChangeDoorToNormal(TeamColor color){
		// Expects ChangeDoorToSolid to have run first, since defaultDoorLayer is 0 until then.
		if(color == TeamColor.Red){
			SetLayer(redDoor, defaultDoorLayer);
			redDoorCollider.active = true;
			redSolidDoor.OpenDoor();
		}
		else{
			SetLayer(blueDoor, defaultDoorLayer);
			blueDoorCollider.active = true;
			blueSolidDoor.OpenDoor();
		}
	}
	
	public void SetLayer(GameObject go, int newLayer){
		go.layer = newLayer;
	}
	
	public void ShowLift(){
		// liftPos is filled only by InitLift, which Start calls on pitch 3 alone.
		for(int i=0; i<liftPos.Length; i++){
			LiftTrigger trigger = liftPos[i].GetComponentInChildren<LiftTrigger>();
			if(trigger){
				trigger.ShowLift();
			}
		}
	}
	
	private void Start(){
		
		if(TutorialManager.isInTut){
			return;		// 引导界面里没有特效
		}
		
		// Pitch 4 uses its own big-speed and prop roots and gets no small speed spheres.
		if(GlobalData.PitchIdx == 4){
			// 死神赛场内障碍物物品
			InitBigSpeedSphere(deathBigRoot);
			InitPropSphere(deathPropRoot);
		}
		else{
			InitSmallSpeedSphere();
			InitBigSpeedSphere(bigSpeedSphereRoot);
			InitPropSphere(propSphereRoot);
		}
		
		if(GlobalData.PitchIdx == 3){
			InitLift();
		}
	}
	
	private Transform[] GetChildItem(Transform root){
		
		// The result holds root itself plus every descendant, not only direct children, so one
		// slot is dropped below; a root with no children gives an empty array.
		Transform[] trans = root.GetComponentsInChildren<Transform>();
		int count = trans.Length;
		Transform[] newTrans = new Transform[count-1];
		
		int i = 0;
		int idx = 0;
		for(; i<count; i++){
			if(trans[i] != root){
				newTrans[idx] = trans[i];
				idx ++;
			}
		}
		
		return newTrans;
	}
	
	private void InitBigSpeedSphere(Transform root){
		bigSpeedSphere = GetChildItem(root);
		
		for(int i=0; i<bigSpeedSphere.Length; i++){
			// Each slot gets one instance snapped to its origin and rotation.
			Transform temp = (Transform)Instantiate(bigSpeedPrefab);
			temp.parent = bigSpeedSphere[i];
			temp.localPosition = Vector3.zero;
			temp.localRotation = Quaternion.identity;
		}
	}
	
	private void InitPropSphere(Transform root){
		
		// On low quality propPos stays unassigned.
		if(QualityManager.CurrentQuality == Quality.Low){
			return;		// 低端机不显示道具球
		}
		
		propPos = GetChildItem(root);
		
		for(int i=0; i<propPos.Length; i++){
			Transform temp = (Transform)Instantiate(propPrefab);
			temp.parent = propPos[i];
			temp.localPosition = Vector3.zero;
			temp.localRotation = Quaternion.identity;
		}
	}
	
	private void InitLift(){
		liftPos = GetChildItem(liftRoot);
		
		for(int i=0; i<liftPos.Length; i++){
			Transform temp = (Transform)Instantiate(liftPrefab);
			temp.parent = liftPos[i];
			temp.localPosition = Vector3.zero;
			temp.localRotation = Quaternion.identity;
		}
	}
	
	private void InitSmallSpeedSphere(){
		
		if(QualityManager.CurrentQuality == Quality.Low){
			return;
		}
		
		smallSpeedSphere = GetChildItem(smallSpeedSphereRoot);
		
		for(int i=0; i<smallSpeedSphere.Length; i++){
			Transform temp = (Transform)Instantiate(smallSpeedPrefab);
			temp.parent = smallSpeedSphere[i];
			temp.localPosition = Vector3.zero;
			temp.localRotation = Quaternion.identity;
		}
	}
	
	public Vector3 GetRespawnPos(TeamColor color, int carIdx){
		Transform[] respawnPos;
		if(color == TeamColor.Blue){
			respawnPos = blueRespawnPos;
		}
		else{
			respawnPos = redRespawnPos;
		}
		
		// For example, carIdx 0 reads slot 4 before any reset and slot 1 after one ResetInitPos.
		return respawnPos[carInitPos[carIdx]].position;
	}
	
	// 重置初始位置
	public void ResetInitPos(){
		// Rotates left by one: {4,1,2} becomes {1,2,4}, then {2,4,1}, then back.
		int aa = carInitPos[0];
		int length = carInitPos.Length;
		
		for(int i=0; i<length-1; i++){
			carInitPos[i] = carInitPos[i+1];
		}
		carInitPos[length-1] = aa;
	}
	
	public Vector3 GetRandomPos(TeamColor color){
		Transform[] respawnPos;
		if(color == TeamColor.Blue){
			respawnPos = blueRespawnPos;
		}
		else{
			respawnPos = redRespawnPos;
		}
		
		// Scans from slot 0 for a slot with no car near it; when every slot has one, the last.
		int i=0, tries=0;
		// ++tries runs only after slot i is found occupied, so the loop checks at most
		// respawnPos.Length slots.
		while(Singleton<CarManager>.Instance.IsCarNearPos(respawnPos[i].position) && ++tries < respawnPos.Length){
			i = (i + 1)%respawnPos.Length;
		}
		return respawnPos[i].position;
	}
}
