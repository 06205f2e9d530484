/*
 * Data carrier for a goal: team color, ball position and ball transform.
 */
using UnityEngine;

public class Goal_Data {
	public TeamColor door_team;	//进球队伍的颜色
	public Vector3 ballPos;
	public Transform ball;
}
