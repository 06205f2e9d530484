/*
 * Drives the camera it is attached to by handing each LateUpdate to one active follow component,
 * chosen by type. On top of that pose it layers a timed blend between modes and a decaying shake
 * rotation. Init(car, target) must run before a follow type is chosen, because SetCamera gives the
 * car transform, look target and car size to the component it activates. SetCamera remembers the
 * last LookBall or SmoothFollow mode, so death, respawn and replay can switch away and later come
 * back. Match events registered in Awake switch to a look-at view two seconds after the player car
 * dies, and respawn restores the remembered mode.
 */
using UnityEngine;
using System.Collections;
public class CameraManager:Singleton<CameraManager>
{
	
 	private CamSmoothFollow smoothFollow;
	private CamLookBallFollow lookBall;
	private CamLookAt camLook;
	private CameraFollow cameraFollow;
	/// <summary>
	/// The follow that was active before ChangeCameraType; it is set only there and used only
	/// during the blend.
	/// </summary>
	private CameraFollow lastCameraFollow;
 	private CameraReplay cameraReplay;
	private CameraAnim cameraAnim;
	internal Transform lookTarget;
    internal Transform playerCarTransform;  //player transform
	
	private bool isShaking;
	private Vector3 shakeOffset;
	private Vector3 cameraPos;
	private Quaternion shakeQ;
	
	public CameraFollowType curFollowType;
	/// <summary>
	/// Only ever holds LookBall or SmoothFollow, so ResetCamera and StopReplayCamera always return
	/// to a player-following view, never to Look or Replay.
	/// </summary>
	private CameraFollowType lastFollowType;
    //==============
    private Transform mTransform;
    private CarSize carSize;
    private bool isSmoothChange;
    /// <summary>
    /// Time.time at which the blend from lastCameraFollow to cameraFollow ends.
    /// </summary>
    private float endSmooth;
    private Vector3 lastPos;
    private Quaternion lastRotation;
    private Vector3 speedPos;
    private Vector3 speedRotation;
    /// <summary>
    /// Length of the mode-change blend, in seconds.
    /// </summary>
    private float smoothTime = 0.5f;

    void Awake()
    {
        mTransform = transform;

        smoothFollow = GetComponent<CamSmoothFollow>();
        lookBall = GetComponent<CamLookBallFollow>();
        camLook = GetComponent<CamLookAt>();
        cameraReplay = GetComponent<CameraReplay>();
        cameraAnim = GetComponent<CameraAnim>();
        
   
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Match_PlayerCarDie, PlayerCarDie);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Match_PlayerCarRespawn, ResetCamera);
    }

    void LateUpdate()
    {
        if (cameraFollow)
        {
            cameraFollow.OnUpdate();
        }
        if (isSmoothChange)
        {
            if (Time.time > endSmooth)
            {
                isSmoothChange = false;
            }
            else
            {
                // t runs from 0 at the switch to 1 at endSmooth; with smoothTime 0.5, a point 0.25
                // s in gives t = 0.5.
                float t = 1.0f - (endSmooth - Time.time) / smoothTime;
                // Saves the pose the new follow just produced, lets the old follow overwrite the
                // transform, then lerps from the old pose toward the saved new one, so the view
                // slides across to the new mode.
                Quaternion old0 = mTransform.rotation;
                Vector3 old1 = mTransform.position;
                lastCameraFollow.OnUpdate();
                mTransform.rotation = Quaternion.Lerp(mTransform.rotation, old0, t);
                mTransform.position = Vector3.Lerp(mTransform.position, old1, t);
            }
        }
        // Applied after the follow update so the shake offsets this frame's pose; the active
        // follow can opt out through isEnableShaking.
        if (isShaking && cameraFollow.isEnableShaking)
        {
            mTransform.rotation *= shakeQ;
        }
    }

    public void Init()
    {
        cameraAnim.Init();
    }

    public void ShowAnimation()
    {
        cameraAnim.ShowAnim();
    }

    public void Init(CarBase car, Transform pTrans) 
    {
        lookTarget = pTrans;
        playerCarTransform = car.mTransform;
        carSize = car.carSetup.carSize;
       
        // Re-applies the current mode so it picks up the new car transform, target and size.
        SetCamera(curFollowType);
    }

    #region CameraChange
    /// <summary>
    /// change to other camera
    /// </summary>
    public void ChangeCameraType()
    {
        lastCameraFollow = cameraFollow;

        // Toggles only between LookBall and SmoothFollow. In any other mode the follow stays the
        // same, but the blend still runs, from that component onto itself.
        switch (curFollowType)
        {
            case CameraFollowType.LookBall:
                SetCamera(CameraFollowType.SmoothFollow);
                break;
            case CameraFollowType.SmoothFollow:
                SetCamera(CameraFollowType.LookBall);
                break;
        }
        isSmoothChange = true;
        endSmooth = Time.time + smoothTime;

        //smooth to the point
        lastPos = mTransform.position;
        lastRotation = mTransform.rotation;
    }
    /// <summary>
    /// reset camera to last type
    /// </summary>
    public void ResetCamera()
    {
        SetCamera(lastFollowType);
    }
    public void SetReplayCamera(Vector3 ballPos)
    {
        cameraReplay.Init(lookTarget, ballPos);
        // Assigned here directly because SetCamera has no Replay case; SetCamera then only records
        // the mode and the previous type.
        cameraFollow = cameraReplay;
        SetCamera(CameraFollowType.Replay);
    }

    public void StopReplayCamera()
    {
        // Assigned before calling SetCamera, because SetCamera ignores every call while
        // curFollowType is Replay.
        curFollowType = lastFollowType;
        SetCamera(curFollowType);
    }

    /// <summary>
    /// set camer type
    /// </summary>
    /// <param name="type"></param>
    public void SetCamera(CameraFollowType type)
    {
        // While a replay runs, every mode change is ignored until StopReplayCamera clears the
        // Replay state.
        if (curFollowType == CameraFollowType.Replay) return;
        switch (type)
        {
            case CameraFollowType.LookBall:
                lookBall.followTarget = playerCarTransform;
                lookBall.lookTarget = lookTarget;
                lookBall.Init(carSize);
                cameraFollow = lookBall;
                break;
            case CameraFollowType.SmoothFollow:
                smoothFollow.target = playerCarTransform;
                smoothFollow.Init(carSize);
                cameraFollow = smoothFollow;
                break;
            case CameraFollowType.Look:
                camLook.Init(lookTarget);
                cameraFollow = camLook;
                break;
        }

        // Records the outgoing mode for ResetCamera; Look and Replay are never recorded. Example:
        // SmoothFollow followed by Look on death leaves lastFollowType as SmoothFollow, which
        // respawn restores.
        switch (curFollowType)
        {
            case CameraFollowType.LookBall:
            case CameraFollowType.SmoothFollow:
                lastFollowType = curFollowType;
                break;
        }
        curFollowType = type;
    }
    #endregion
    #region Shake
    public void ShakeCamera(CamShakeIntensity intensity = CamShakeIntensity.Weak)
    {
        if (!cameraFollow.isEnableShaking) return;

        if (isShaking)
        {
            // Started and stopped by name, which StopCoroutine(string) in Unity needs in order to
            // work. Restarting resets the decay instead of stacking two shakes.
            StopCoroutine("ShakingCamera");
        }
        StartCoroutine("ShakingCamera", intensity);
    }

    IEnumerator ShakingCamera(CamShakeIntensity intensity)
    {
        isShaking = true;
        float travel = 0f;
        // travel is both the duration in seconds and the amplitude scale. Intensities other than
        // Normal and Weak leave it at 0, so the loop is skipped and nothing shakes.
        if (intensity == CamShakeIntensity.Normal)
        {
            travel = 0.5f;
        }
        else if (intensity == CamShakeIntensity.Weak)
        {
            travel = 0.2f;
        }
        float fCommon = 4f;
        float shake_z;
        float shake_y;
        float shake_x;
        while (travel > 0)
        {
            // Amplitudes shrink linearly as travel falls. At travel 0.5 the peaks are 6° on x, 10°
            // on y and 8° on z (3, 5 and 4 × 0.5 × 4).
            shake_x = Mathf.Sin(travel * 1.5f * 13) * 3 * travel * fCommon;
            shake_y = Mathf.Sin(travel * 1.5f * 20 + 3.1426f) * 5 * travel * fCommon;
            shake_z = Mathf.Sin(travel * 1.5f * 23) * 4 * travel * fCommon;
            shakeQ = Quaternion.Euler(shake_x, shake_y, shake_z);
            travel -= UnityEngine.Time.deltaTime;
            yield return null;
        }
        isShaking = false;
    }

    #endregion

    public void ChangeLookTarget(Transform pTrans)
    {
        lookTarget = pTrans;
        // Outside LookBall the new target is only stored; SetCamera applies it when that mode is
        // next chosen.
        if (curFollowType == CameraFollowType.LookBall)
        {
            lookBall.lookTarget = lookTarget;

            UIManager.Instance.info.carUIFlag.UseTargetFlag(pTrans, 5);
        }
    }
    public void PlayerCarDie()
    {
        StartCoroutine(PlayerCarDieSeq());
    }
    IEnumerator PlayerCarDieSeq()
    {
        // After a 2-second delay the view switches to looking at lookTarget.
        yield return Yielder.GetWaitForSeconds(2);
        SetCamera(CameraFollowType.Look);
    }

}
/// <summary>
/// camera control
/// show,ball,player...
/// </summary>
