/*
 * Destroys its own GameObject at start in ShotBallsMatch games.
 */
using UnityEngine;

public class Delete : MonoBehaviour
{
	void Start()
	{
		if (GlobalData.gameType == GameType.ShotBallsMatch) {
			Destroy(gameObject);
		}
	}
}
