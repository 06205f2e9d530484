#region

using UnityEngine;

#endregion

/// <summary>
/// This script can be used to cause one camera to mimic the properties of another camera.
/// Useful for rendering viewport effects, such as a scope for example.
/// </summary>

[RequireComponent(typeof (Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    private Camera mCam;

    private void Start()
    {
        mCam = camera;
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    private void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            var tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            var br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Viewport rect in normalized screen units: x and width from the left corner, y and
            // height from the bottom corner, since screen y grows upward.
            var rect = new Rect(tl.x/Screen.width, br.y/Screen.height, (br.x - tl.x)/Screen.width,
                                (tl.y - br.y)/Screen.height);
            // Orthographic size scales with the viewport height so the view keeps its scale; a
            // rect half the screen tall gives half of fullSize.
            var size = fullSize*rect.height;
            // HINT : set camera property will cause disable and enable it.
            //        if disabled, this function do not run and camera do not render.
            if (rect != mCam.rect)
                mCam.rect = rect;
            // Assigning only on change avoids resetting the camera every frame.
            if (mCam.orthographicSize != size)
                mCam.orthographicSize = size;
        }
    }
}
