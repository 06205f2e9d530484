using UnityEngine;

/// <summary>
/// The UI parts that scripts reach through UIManager.info.
/// </summary>
public class UIInfo : MonoBehaviour
{
	public CameraFade cameraFade;
	public CarUIFlag carUIFlag;
}
