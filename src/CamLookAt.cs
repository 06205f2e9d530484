/*
 * Fixed camera that turns toward the ball but only goes halfway there: for example a LookAt yaw of
 * 310 is clamped to 210–330, then becomes 270 + 40*0.5 = 290; pitch is handled the same way around
 * 40.
 */
#region

using UnityEngine;

#endregion

public class CamLookAt : CameraFollow
{
    private Transform ball;

    public void Init(Transform _ball)
    {
        mTransform.position = new Vector3(110f, 40, 0f);
        mTransform.eulerAngles = new Vector3(30, 270, 0);
        camera.fieldOfView = 40;
        ball = _ball;
        isEnableShaking = false;
    }

    public override void OnUpdate()
    {
        mTransform.LookAt(ball);
        Vector3 arrAngle = mTransform.eulerAngles;
        arrAngle.z = 0;
        arrAngle.y = Mathf.Clamp(arrAngle.y, 210, 330);
        arrAngle.y = 270 + (arrAngle.y - 270)*0.5f;
        arrAngle.x = Mathf.Clamp(arrAngle.x, 20, 60);
        arrAngle.x = 40 + (arrAngle.x - 40)*0.5f;
        mTransform.eulerAngles = arrAngle;
    }
}
