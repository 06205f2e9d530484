/*
 * Drives a replay camera that stays behind the ball as seen from the goal. Init picks the goal
 * point from the goal event's door team, places the camera and aims it. Each OnUpdate then eases a
 * look point toward the ball, recomputes the camera spot from it, moves partway there and keeps
 * the camera inside the box spanned by minObj and maxObj.
 */
using UnityEngine;

public class CameraReplay : CameraFollow
{
    private Vector3 currentTargetPos;
    public Transform maxObj;
    public Transform minObj;
    /// <summary>
    /// 球体
    /// </summary>
    internal Transform target;
    private Vector3 cameraPos;
    private Vector3 doorPos;
    public float moveSpeed = 3;

    /// <summary>
    /// Clamps per axis, so min should hold the lower value on each axis.
    /// </summary>
    public Vector3 Clamp(Vector3 vec, Vector3 min, Vector3 max)
    {
        vec.x = Mathf.Clamp(vec.x, min.x, max.x);
        vec.y = Mathf.Clamp(vec.y, min.y, max.y);
        vec.z = Mathf.Clamp(vec.z, min.z, max.z);
        return vec;
    }

    private void LimitPosition()
    {
        mTransform.position = Clamp(mTransform.position, minObj.position, maxObj.position);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(currentTargetPos, 1);
    }

    public void Init(Transform t, Vector3 ballPos)
    {
        target = t;
        currentTargetPos = ballPos;
        TeamColor doorTeamColor = Singleton<EventManager>.Instance.eventData.goalData.door_team;
        if (doorTeamColor == TeamColor.Blue)
        {
            doorPos = new Vector3(0f, 10f, 95f);
        }
        else
        {
            doorPos = new Vector3(0, 10f, -95f);
        }
        GetTargetPos(ballPos);
        mTransform.position = cameraPos;
        mTransform.LookAt(ballPos);

    }

    private void GetTargetPos(Vector3 position)
    {
        // Example: ball at (0,0,80), goal point (0,10,95): the flattened direction is (0,0,-1), so
        // the camera goes to (0,10,70).
        Vector3 doorToTarget = position - doorPos;
        doorToTarget.y = 0;
        cameraPos = position + doorToTarget.normalized * 10;
        cameraPos.y = 10;
    }

    public override void OnUpdate()
    {
        if (target != null)
        {
            Vector3 targetPos = target.position;
            Vector3 ballMoveDir = targetPos - currentTargetPos;
            currentTargetPos += ballMoveDir * Time.deltaTime * moveSpeed;
            mTransform.LookAt(currentTargetPos);
            GetTargetPos(currentTargetPos);
            mTransform.position = Vector3.Lerp(mTransform.position, cameraPos, Time.deltaTime);
            LimitPosition();
        }
	}
}
