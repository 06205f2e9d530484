/*
 * Flashes screen damage overlays. A hit makes every crack sprite and some of the blood sprites
 * visible at once, and then a coroutine fades them all out after a delay. A separate particle
 * effect is switched on and off for lasting bleeding. OnEnable clears all the alphas, so a
 * re-enabled object starts hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowBroken : MonoBehaviour {
	public const float Hide_Time = 1f;
	public UISprite[] broken;
	public UISprite[] blood;
	public Particle2D particle2D;

	private void OnEnable() {
		for (int i = 0; i < broken.Length; i++) {
			broken[i].alpha = 0f;
		}

		for (int i = 0; i < blood.Length; i++) {
			blood[i].alpha = 0f;
		}
	}

	public void ShowInstantDamage(int damageLevel) {
		for (int i = 0; i < broken.Length; i++) {
			TweenAlpha.Begin(broken[i].gameObject, 0f, 1f);
		}

		// The number of blood sprites shown grows with damageLevel and is clamped to at least one.
		// For example, level 3 with five blood sprites shows the first three at half alpha, and
		// level 0 still shows one.
		damageLevel = Mathf.Clamp(damageLevel, 1, blood.Length);
		for (int i = 0; i < damageLevel; i++) {
			TweenAlpha.Begin(blood[i].gameObject, 0f, .5f);
		}

		// Restarting the coroutine by name makes repeated hits push the fade back instead of
		// stacking several fades; the alphas above replace a fade still running.
		StopCoroutine("Hide");
		StartCoroutine("Hide");
	}

	IEnumerator Hide() {
		// Waits Hide_Time and then fades over another Hide_Time, so the overlays are fully gone
		// about two seconds after the last hit.
		yield return Yielder.GetWaitForSeconds(Hide_Time);
		int i;
		for (i = 0; i < broken.Length; i++) {
			TweenAlpha.Begin(broken[i].gameObject, Hide_Time, 0f);
		}

		for (i = 0; i < blood.Length; i++) {
			TweenAlpha.Begin(blood[i].gameObject, Hide_Time, 0f);
		}
	}

	public void ShowConstantDamage() {
		particle2D.enabled = true;
	}

	public void StopShowBleeding() {
		if (particle2D.enabled) {
			particle2D.enabled = false;
		}
	}
}
