/*
 * Swaps the renderer's main texture for a death texture on CarDie, remembering the previous one so
 * CarRespawn can restore it.
 */
using UnityEngine;

public class ChangeCarDieTexture : MonoBehaviour
{
	public Texture carDieTexture;
	private Texture carNormalTexture;

	public void CarDie()
	{
        carNormalTexture = renderer.material.mainTexture;
        renderer.material.mainTexture = carDieTexture;
	}

	public void CarRespawn()
	{
		renderer.material.mainTexture = carNormalTexture;
	}
}
