/*
 * Logs the object's name as an error when it is destroyed, so teardown shows up in the log.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	void OnDestroy() {
		Debug.LogError(gameObject.name + " OnDestroy");
	}
}
