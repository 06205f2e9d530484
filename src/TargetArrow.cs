/*
 * Keeps an arrow above a target, facing the camera and scaled by camera distance; Show caches the
 * camera that Update uses, so it must run first.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour {

	public Transform target;
	
	Transform mTransform;
	Vector3 pos;
	Transform cam;
	
	internal float offsetY = 3;
	
	private void Awake(){
		mTransform = transform;
	}
	
	public void SetVisible(bool visible){
		gameObject.SetActiveRecursively(visible);
	}
	
	public void Show(Transform t, float offset){
		offsetY = offset;
		target = t;
		cam = Camera.main.transform;
		
		if(!gameObject.active){
			gameObject.SetActiveRecursively(true);
		}
	}

	private void Update () {

		if(target == null){
			return;
		}
		
		float dis = (cam.position - mTransform.position).sqrMagnitude;
		// The squared distance is clamped, so the scale is 1 within 1 unit and 10 beyond about
		// 3.16 units.
		float s = Mathf.Clamp(dis/2*2, 1, 10);
		mTransform.localScale = new Vector3(s, s, s);
		
		// 显示箭头位置
		pos = target.position; 
		pos.y += offsetY;
		mTransform.position = pos;
		mTransform.rotation = cam.rotation;
	}
}
