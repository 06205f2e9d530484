/*
 * Chase camera that sits behind the followed car on the line from car to look target, so the
 * target stays framed ahead of the car. Init sets the spacing for the car size and, in
 * ShotBallsMatch, retargets the nearest ball.
 */
#region

using UnityEngine;

#endregion

public class CamLookBallFollow : CameraFollow
{
    public Transform lookTarget;

    // object it should look at (default: ball)
    public float distance = 10f;
    public float height = 5f;
    internal float heightDamping = 2f;
    public Transform followTarget;

    private float cameraMinY;
    internal float rotationDamping = 3f;

    private Vector3 lookTargetPosition;
    private Vector3 followTargetPosition;
    private Vector3 lookDir;
    private Vector3 camPosition;

    /// <summary>
    /// Only Small and Big change the spacing; any other size keeps the field defaults of 10 and 5.
    /// </summary>
    public void Init(CarSize type)
    {
        switch (type)
        {
            case CarSize.Small:
                distance = 5.5f;
                height = 3f;
                break;
            case CarSize.Big:
                distance = 7f;
                height = 5f;
                break;
        }
        camera.fieldOfView = 90;

        if (GameManager.instance.gameType == GameType.ShotBallsMatch)
        {
            var users = Singleton<CarManager>.Instance.playerController;

            // Picks the ball nearest the player's car for its team, hands it to the camera manager
            // and flags the look target in the UI.
            var ball = Singleton<PitchManager>.Instance.FindNearestBall(users.mTransform, users.teamColor);
            Singleton<CameraManager>.Instance.ChangeLookTarget(ball);
            Singleton<UIManager>.Instance.info.carUIFlag.UseTargetFlag(lookTarget, 5.0f );
        }
    }

 
    public override void OnUpdate()
    {
        followTargetPosition = followTarget.position;
        // Floor for the camera: 1.5 above the followed car, so steep downward look directions
        // can't sink it toward the ground.
        cameraMinY = followTargetPosition.y + 1.5f;
        followTargetPosition.y += height;

        lookTargetPosition = lookTarget.position;
        // Flattens the look target's height around 3: a ball at y 13 is treated as (13-3)*0.2+3 =
        // 5, so high balls tilt the camera less.
        lookTargetPosition.y = (lookTargetPosition.y - 3) * 0.2f + 3f;

        lookDir = (lookTargetPosition - followTargetPosition).normalized;
        // Places the camera distance units back from the raised follow point, opposite the
        // direction toward the look target.
        camPosition = followTargetPosition - lookDir*distance;
        if (camPosition.y < cameraMinY)
        {
            camPosition.y = cameraMinY;
        }

        mTransform.position = camPosition;

        mTransform.LookAt(lookTargetPosition);
    }
}
