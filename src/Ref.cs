/*
 * Shows a team-colored bar with a name label above a target. Show sets the target, offset, sprite
 * and label color, and caches the camera; Update keeps the bar above the target, scales it by
 * camera distance and turns it to face the camera.
 */
using UnityEngine;

public class Ref : MonoBehaviour {
	internal Transform target;

	public UISprite sprite;
	public UIProgressBar progressBar;
	public UILabel nameLabel;
	
	internal float offsetY = 3;
	internal TeamColor color = TeamColor.Blue;
	
	Transform mTransform;
	Vector3 pos;
	Transform cam;
	
	public void SetVisible(bool visible){
		gameObject.SetActiveRecursively(visible);
	}
	
	public void Show(Transform t, TeamColor c, float offset, string name){
		offsetY = offset + 0.5f;
		target = t;
		color = c;
		
		mTransform = transform;
		cam = Camera.main.transform;
		
		if(color == TeamColor.Red){
			sprite.spriteName = "xiutiao_hong";
			nameLabel.color = Color.red;
		}
		else{
			sprite.spriteName = "xiutiao_lan";
			nameLabel.color = Color.blue;
		}
		
		nameLabel.text = name;
		
		gameObject.SetActiveRecursively(true);
	}
	
	public void SetProgress(float v){
		if(progressBar){
			progressBar.value = v;
		}
	}
	
	private void Update () {
		if(target == null){
			return;
		}
		// dis is a squared distance and /4*4 leaves it unchanged, so the scale is 4 within 2 units
		// and 6 beyond about 2.45 units.
		float dis = (cam.position - mTransform.position).sqrMagnitude;
		float s = Mathf.Clamp(dis/4*4, 4, 6);
		mTransform.localScale = new Vector3(s, s, s);
		
		// 显示箭头位置
		pos = target.position; 
		pos.y += offsetY;
		mTransform.position = pos;
		mTransform.rotation = cam.rotation;
	}
}
