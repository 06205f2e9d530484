using UnityEngine;

/// <summary>
/// The AI's car: the FSM states steer it through these checks and moves.
/// </summary>
public class AICarController : CarBase
{
	internal AIType aiType;
	internal AIStatus aiStatus;
	internal bool aggressive;
	internal float decisionTime;
	internal float targetSpeed;
	internal Vector2 carPos2D;
	internal Vector2 ballPos2D;
	internal Vector2 ballDir2D;
	internal float ballSpeed;
	internal Vector2 myDoorPos;

	public bool IsTimeToDecision() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public bool IsCarBetweenDoorBall() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public bool IsBallMoveToDoor() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public float GetBallDoorMDist() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void TryGoal() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void BackKickBall() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void AttackHitFromSide() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void Defense() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void PrepareToAttack() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void MoveToBall() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void CurveKickBall() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void DierectKickBall() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void SideKickBall() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public bool MoveToDoor() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void MoveToPos(Vector3 pos) { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void Ready() { throw new System.NotImplementedException("owed to issue 8, the match"); }
	public void StartTutMove() { throw new System.NotImplementedException("owed to issue 8, the match"); }
}
