#region

using UnityEngine;

#endregion

public class CamSmoothFollow : CameraFollow
{
    public Transform target;
    private Transform m_transform;
    private Vector3 targetPosion;

    // The distance in the x-z plane to the target
    public float distance = 10f;

    // the height we want the camera to be above the target
    public float height = 5f;

    // How much we damp the height and the rotation
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    public float carHieght = 1f;

    private void Awake()
    {
        m_transform = transform;
    }

    public void Init(CarSize type)
    {
        switch (type)
        {
            case CarSize.Small:
                distance = 6f;
                height = 5f;
                carHieght = 3f;
                break;
            case CarSize.Big:
                distance = 8f;
                height = 6f;
                carHieght = 4f;
                break;
        }
        camera.fieldOfView = 80;

        if (GameManager.instance.gameType == GameType.ShotBallsMatch)
        {
            Singleton<UIManager>.Instance.info.carUIFlag.HideTargetFlag();
        }
    }



    public override void OnUpdate()
    {
        if (!target)
            return;

        Vector3 targetSimplePos = target.position;

        Vector3 targetEuler = target.eulerAngles;
        float wantedRotationAngle = targetEuler.y;
        float wantedHeight = targetSimplePos.y + height;

        Vector3 currentEuler = m_transform.eulerAngles;
        float currentRotationAngle = currentEuler.y;
        float currentHeight = m_transform.position.y;

        // Damp the rotation
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target

        targetPosion = targetSimplePos - (currentRotation*Vector3.forward*distance);

        // Set the height of the camera
        targetPosion.y = currentHeight;

        // The look point sits carHieght above the car.
        targetSimplePos.y += carHieght;

        m_transform.position = targetPosion;

        // Always look at the target
        m_transform.LookAt(targetSimplePos);
    }
}
