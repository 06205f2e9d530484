using UnityEngine;

/// <summary>
/// An AI car. Its FSM state (attacker or goalkeeper, by aiStatus) picks a move at each decision
/// time; a move steers toward a point at targetSpeed. Positions are seen from above as (x, z):
/// blue's door is at z = -95 and red's at z = +95, each team attacking the other's. In a death
/// match the AI hunts the nearest rival car; in shot balls it plays the ball its team claimed. It
/// fires its weapon when a rival is in front of it or near.
/// </summary>
public class AICarController : CarBase
{
	const float Door_Z = 95f;

	internal AIType aiType;
	internal AIStatus aiStatus;
	internal float decisionTime = 0.35f;
	internal float targetSpeed;
	internal Vector2 carPos2D;
	internal Vector2 ballPos2D;
	internal Vector2 ballDir2D;
	internal float ballSpeed;
	internal Vector2 myDoorPos;

	private FSMSystem fsm;
	private float lastDecision = float.NegativeInfinity;
	private float nextWeaponTime;
	private Transform ball;
	private Vector2 rivalDoorPos;
	private bool isTutMove;
	private float stuckTime;
	private float reverseUntil;

	/// <summary>
	/// Hard and hell AIs always attack.
	/// </summary>
	internal bool aggressive
	{
		get { return aiType >= AIType.Hard; }
	}

	protected override void DoUpdate()
	{
		if (isTutMove)
		{
			TutMove();
		}
		else if (GameManager.instance.gameState == GameState.Playing && !isDead)
		{
			Think();
		}
		base.DoUpdate();
	}

	void Think()
	{
		if (fsm == null)
		{
			fsm = new FSMSystem();
			fsm.AddState(new AttackPlayerState(this));
			fsm.AddState(new GoalKeeperBasicState(this));
			fsm.SetCurrentState(aiStatus == AIStatus.GoalKeeper ? StateID.GoalKeeperBasic : StateID.AttackPlayer);
		}
		float side = teamColor == TeamColor.Blue ? -1 : 1;
		myDoorPos = new Vector2(0, side * Door_Z);
		rivalDoorPos = -myDoorPos;
		Vector3 pos = mTransform.position;
		carPos2D = new Vector2(pos.x, pos.z);
		UseWeapon();
		if (Time.time < reverseUntil)
		{
			// Backs off a wall it drove into, turning away.
			throttleInput = -1;
			steerInput = -steerInput;
			return;
		}

		if (GameManager.instance.gameType == GameType.Deathmatch)
		{
			targetSpeed = carSetup.EngineData.LimitSpeedTo;
			Transform enemy = Singleton<CarManager>.Instance.GetNearestEnemyCar(this);
			if (enemy)
				MoveToPos(enemy.position);
			else
				throttleInput = 0;
			return;
		}
		FindBall();
		if (ball == null)
		{
			throttleInput = 0;
			return;
		}
		Vector3 ballPos = ball.position;
		Vector3 ballVelocity = ball.rigidbody.velocity;
		ballPos2D = new Vector2(ballPos.x, ballPos.z);
		ballSpeed = new Vector2(ballVelocity.x, ballVelocity.z).magnitude;
		ballDir2D = new Vector2(ballVelocity.x, ballVelocity.z).normalized;
		fsm.Update();
		Unstick();
	}

	/// <summary>
	/// A car pushing against something without moving backs up for a second.
	/// </summary>
	void Unstick()
	{
		if (throttleInput > 0 && mRigidbody.velocity.sqrMagnitude < 1f)
			stuckTime += Time.deltaTime;
		else
			stuckTime = 0;
		if (stuckTime > 1f)
		{
			stuckTime = 0;
			reverseUntil = Time.time + 1f;
		}
	}

	/// <summary>
	/// The match ball; in shot balls the nearest ball this team has not claimed yet.
	/// </summary>
	void FindBall()
	{
		if (GameManager.instance.gameType != GameType.ShotBallsMatch)
			ball = Singleton<PitchManager>.Instance.ballTrans;
		else if (ball == null || !ball.gameObject.active)
			ball = Singleton<PitchManager>.Instance.FindNearestBall(mTransform, teamColor);
	}

	void UseWeapon()
	{
		if (Time.time < nextWeaponTime || carProps.numberOfProp <= 0)
			return;
		CarManager cars = Singleton<CarManager>.Instance;
		if (cars.IsCarInFront(this) || cars.IsCarNear(this, 20f))
		{
			nextWeaponTime = Time.time + 2f;
			carProps.UseCurrentProp();
		}
	}

	public bool IsTimeToDecision()
	{
		if (Time.time < lastDecision + decisionTime)
			return false;
		lastDecision = Time.time;
		return true;
	}

	/// <summary>
	/// The car is on the wrong side of the ball: between the ball and the door it attacks.
	/// </summary>
	public bool IsCarBetweenDoorBall()
	{
		return Mathf.Abs(carPos2D.y - rivalDoorPos.y) < Mathf.Abs(ballPos2D.y - rivalDoorPos.y);
	}

	/// <summary>
	/// The ball rolls toward the door this car attacks.
	/// </summary>
	public bool IsBallMoveToDoor()
	{
		return ballSpeed > 3f && Vector2.Dot(ballDir2D, (rivalDoorPos - ballPos2D).normalized) > 0.5f;
	}

	/// <summary>
	/// How far the ball is from the car's own door, along x plus along z.
	/// </summary>
	public float GetBallDoorMDist()
	{
		return Mathf.Abs(ballPos2D.x - myDoorPos.x) + Mathf.Abs(ballPos2D.y - myDoorPos.y);
	}

	Vector3 Ground(Vector2 p)
	{
		return new Vector3(p.x, 0, p.y);
	}

	/// <summary>
	/// Steers toward the point, at targetSpeed while it lies ahead and slower while it turns.
	/// </summary>
	void SteerTo(Vector3 target)
	{
		Vector3 to = target - mTransform.position;
		to.y = 0;
		Vector3 forward = mTransform.forward;
		float angle = Vector3.Angle(forward, to) * Mathf.Sign(Vector3.Cross(forward, to).y);
		steerInput = Mathf.Clamp(angle / 30f, -1, 1);
		float speed = Mathf.Clamp01(targetSpeed / Mathf.Max(1, carSetup.EngineData.LimitSpeedTo));
		// A sharp turn at speed lets off the throttle, which slows the car, so that it turns tighter;
		// a slow car keeps its throttle, as it turns only while moving.
		float turn = Mathf.Abs(angle);
		float speedSqr = mRigidbody.velocity.sqrMagnitude;
		if (turn > 60f && speedSqr > 100f)
			speed = 0;
		else if (turn > 45f && speedSqr > 25f)
			speed *= 0.4f;
		throttleInput = speed;
	}

	/// <summary>
	/// Gets behind the ball and pushes it toward the rival door. By a wall, where no car gets
	/// behind the ball, it banks the ball off the side wall, the end wall or both (a corner): it
	/// aims at the door's mirror image in them, whose run-up point lies inside the walls.
	/// </summary>
	public void TryGoal()
	{
		Vector2 toBall = ballPos2D - carPos2D;
		Vector2 toDoor = Vector2.zero, runUp = Vector2.zero;
		// The planes the ball's centre bounces off: the walls at x = ±60 and z = ±95 less its radius.
		float wallX = Mathf.Sign(ballPos2D.x) * 58.5f, wallZ = Mathf.Sign(ballPos2D.y) * 93.5f;
		for (int bank = 0; bank < 4; bank++)
		{
			Vector2 aim = new Vector2(bank % 2 == 0 ? rivalDoorPos.x : 2 * wallX - rivalDoorPos.x, bank < 2 ? rivalDoorPos.y : 2 * wallZ - rivalDoorPos.y);
			toDoor = (aim - ballPos2D).normalized;
			runUp = ballPos2D - toDoor * 8f;
			if ((OnPitch(runUp) - runUp).sqrMagnitude < 0.01f)
				break;
		}
		// Lined up behind the ball, or close behind it, it curves onto the line through the ball
		// and charges; else it first goes round behind it.
		float lined = Vector2.Dot(toBall.normalized, toDoor);
		if (lined > 0.95f && toBall.sqrMagnitude < 30f * 30f || lined > 0.3f && toBall.sqrMagnitude < 10f * 10f)
			SteerTo(Ground(ballPos2D - toDoor * (toBall.magnitude * 0.5f)));
		else
			SteerTo(Ground(OnPitch(runUp)));
	}

	/// <summary>
	/// The nearest point a car can reach, inside the walls.
	/// </summary>
	static Vector2 OnPitch(Vector2 p)
	{
		return new Vector2(Mathf.Clamp(p.x, -56f, 56f), Mathf.Clamp(p.y, -91f, 91f));
	}

	/// <summary>
	/// From the wrong side, circles back behind the ball.
	/// </summary>
	public void BackKickBall()
	{
		Vector2 toDoor = (rivalDoorPos - ballPos2D).normalized;
		float side = carPos2D.x < ballPos2D.x ? -1 : 1;
		SteerTo(Ground(ballPos2D - toDoor * 6f + new Vector2(side * 5f, 0)));
	}

	/// <summary>
	/// Hits the ball from its side, toward the middle of the pitch's width.
	/// </summary>
	public void AttackHitFromSide()
	{
		float side = ballPos2D.x > 0 ? 1 : -1;
		SteerTo(Ground(ballPos2D + new Vector2(side * 1.5f, 0)));
	}

	/// <summary>
	/// Falls back between the ball and its own door.
	/// </summary>
	public void Defense()
	{
		SteerTo(Ground(ballPos2D + (myDoorPos - ballPos2D).normalized * 15f));
	}

	/// <summary>
	/// Waits in front of the rival door for the ball coming along the side.
	/// </summary>
	public void PrepareToAttack()
	{
		SteerTo(Ground(new Vector2(ballPos2D.x * 0.3f, rivalDoorPos.y * 0.7f)));
	}

	public void MoveToBall()
	{
		SteerTo(Ground(ballPos2D));
	}

	/// <summary>
	/// Meets the ball where it is going.
	/// </summary>
	public void CurveKickBall()
	{
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
		SteerTo(Ground(ballPos2D + ballDir2D * (ballSpeed * 0.3f)));
	}

	public void DierectKickBall()
	{
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
		SteerTo(Ground(ballPos2D));
	}

	/// <summary>
	/// Knocks the ball out to the side, away from the door.
	/// </summary>
	public void SideKickBall()
	{
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
		float side = carPos2D.x > ballPos2D.x ? 1 : -1;
		SteerTo(Ground(ballPos2D + new Vector2(side * 1.5f, 0)));
	}

	/// <summary>
	/// Drives back to its post in front of its door; true once there.
	/// </summary>
	public bool MoveToDoor()
	{
		Vector2 post = myDoorPos + (rivalDoorPos - myDoorPos).normalized * 8f;
		if ((post - carPos2D).sqrMagnitude < 16f)
		{
			throttleInput = 0;
			return true;
		}
		targetSpeed = carSetup.EngineData.LimitSpeedTo * 0.6f;
		SteerTo(Ground(post));
		return false;
	}

	public void MoveToPos(Vector3 pos)
	{
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
		SteerTo(pos);
	}

	/// <summary>
	/// Stands at its post facing the ball.
	/// </summary>
	public void Ready()
	{
		SteerTo(Ground(ballPos2D));
		throttleInput = 0;
	}

	/// <summary>
	/// The tutorial's scripted rival: drives to the player's car and stops there.
	/// </summary>
	public void StartTutMove()
	{
		isTutMove = true;
		targetSpeed = carSetup.EngineData.LimitSpeedTo * 0.5f;
		StartCar();
	}

	void TutMove()
	{
		Vector3 player = Singleton<CarManager>.Instance.playerController.mTransform.position;
		if ((player - mTransform.position).sqrMagnitude > 15f * 15f)
		{
			SteerTo(player);
			return;
		}
		isTutMove = false;
		StopCar();
		Singleton<TutorialManager>.Instance.FinishedAIMove();
	}
}
