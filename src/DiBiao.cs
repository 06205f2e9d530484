using UnityEngine;

/// <summary>
/// The tutorial's ground marker at the pitch centre: the player's car reaching it ends the move
/// step.
/// </summary>
public class DiBiao : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		Rigidbody body = other.attachedRigidbody;
		CarBase car = body ? body.GetComponent<CarBase>() : null;
		if (car == null || !car.isPlayerCar)
			return;
		gameObject.SetActiveRecursively(false);
		Singleton<TutorialManager>.Instance.FinishedMove();
	}
}
