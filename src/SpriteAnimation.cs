/*
 * Plays a looping frame animation on a UITexture by swapping its texture at a fixed interval.
 * StartShow restarts from the first frame and enables the script so that LateUpdate runs, and
 * StopShow disables both.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour {
	public Texture[] sprites;
	public float spritesTimeGap = .1f;
	int spritesNum = 6;
	UITexture uiTexture;
	int currentShowingIdx;
	float nextChangeTime;

	void Awake() {
		uiTexture = GetComponent<UITexture>();
		spritesNum = sprites.Length;
		StartShow();
	}

	public void StartShow() {
		currentShowingIdx = 0;
		nextChangeTime = Time.time + spritesTimeGap;
		uiTexture.mainTexture = sprites[currentShowingIdx];
		uiTexture.enabled = true;
		this.enabled = true;
	}

	public void StopShow() {
		this.enabled = false;
		uiTexture.enabled = false;
	}

	public void LateUpdate() {
		if (Time.time > nextChangeTime) {
			nextChangeTime = Time.time + spritesTimeGap;
			// Wraps to frame 0 after the last frame, so six frames play 0 to 5 and then 0 again.
			// Awake replaces the default count of 6 with the array length.
			currentShowingIdx = (currentShowingIdx + 1) % spritesNum;
			uiTexture.mainTexture = sprites[currentShowingIdx];
		}
	}
}
