/*
 * On pickup, hides the trigger object and all its children, then reactivates it after cd seconds.
 */
using UnityEngine;
using System.Collections;

public class PropPos : MonoBehaviour {

	public GameObject trigger;
	public float cd = 5f;

	public void OnGetProp() {
		trigger.SetActiveRecursively(false);
		StartCoroutine(ReviveProp());
	}

	IEnumerator ReviveProp() {
		yield return Yielder.GetWaitForSeconds(cd);
		trigger.SetActiveRecursively(true);
	}
}
