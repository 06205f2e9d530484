using UnityEngine;

/// <summary>
/// Billboard that turns to face the main camera every frame.
/// </summary>
public class Prop3dUI : MonoBehaviour {

	private Transform mTransform;
	private Transform cam;

	// Use this for initialization
	void Start () {
		mTransform = transform;
		cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		mTransform.LookAt(cam);
	}
}
