using System.Collections;
using UnityEngine;

/// <summary>
/// The match ball: it waits at kick-off until the game starts, is credited to the car that touched
/// it last, and scores when it enters a door's collider (blue scores in the red door at +z).
/// </summary>
public class Ball : MonoBehaviour
{
	public Vector3 kickOffPos = new Vector3(0, 1.5f, 0);

	private Rigidbody mRigidbody;
	private Vector3 startPos;
	private CarBase lastTouch;
	private bool touched;
	private bool goaled;

	void Awake()
	{
		mRigidbody = rigidbody;
	}

	void Start()
	{
		// The shot-balls row places each ball itself; a lone ball restarts at kick-off.
		startPos = GlobalData.gameType == GameType.ShotBallsMatch ? transform.position : kickOffPos;
		// At the second half's Go, PitchManager puts the ball back on its spot; then it is in play.
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_StartSecondHalf, StartGame);
	}

	/// <summary>
	/// Back on its spot after a goal or at half time, still until play starts again.
	/// </summary>
	void Hold()
	{
		transform.position = startPos;
		mRigidbody.velocity = Vector3.zero;
		mRigidbody.angularVelocity = Vector3.zero;
		mRigidbody.isKinematic = true;
	}

	public void GameRestart()
	{
		Hold();
		goaled = false;
		touched = false;
		lastTouch = null;
	}

	public void StartGame()
	{
		mRigidbody.isKinematic = false;
	}

	void OnCollisionEnter(Collision collision)
	{
		CarBase car = collision.gameObject.GetComponent<CarBase>();
		if (car == null || Singleton<Replay>.Instance.isReplay)
			return;
		lastTouch = car;
		if (!touched)
		{
			touched = true;
			car.carData.firstTouch++;
			if (car.isPlayerCar && !TutorialManager.isInTut)
				GameManager.instance.gameWin.ShowUIState(GameStateEvent.FirstTouch);
		}
		if (car.isPlayerCar && InTutorialMatch())
			Singleton<TutorialManager>.Instance.HitTheBall();
	}

	void OnTriggerEnter(Collider other)
	{
		PitchInfo pitch = Singleton<PitchManager>.Instance.pitchInfo;
		TeamColor scorer;
		if (other.gameObject == pitch.redDoorCollider)
			scorer = TeamColor.Blue;
		else if (other.gameObject == pitch.blueDoorCollider)
			scorer = TeamColor.Red;
		else
			return;
		if (goaled || Singleton<Replay>.Instance.isReplay || GameManager.instance.gameState != GameState.Playing)
			return;
		goaled = true;
		if (lastTouch != null && lastTouch.teamColor == scorer)
		{
			lastTouch.carData.goal++;
			if (lastTouch.isPlayerCar)
				GameManager.instance.gameWin.ShowUIState(GameStateEvent.Goal);
		}

		Goal_Data gd = Singleton<EventManager>.Instance.eventData.goalData;
		gd.door_team = scorer;
		gd.ballPos = transform.position;
		gd.ball = transform;
		GameManager.instance.gameSession.AddScores(scorer == TeamColor.Blue ? TeamColor.Red : TeamColor.Blue);
		Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Goal);
		// The tutorial's goal ends its match.
		if (InTutorialMatch())
		{
			Singleton<TutorialManager>.Instance.FinishedLevel();
			GameManager.instance.GameOver();
		}
		// In shot balls every goal takes its ball out of play.
		if (GlobalData.gameType == GameType.ShotBallsMatch)
			gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// The tutorial's match, not a rules tip shown in another match.
	/// </summary>
	static bool InTutorialMatch()
	{
		return TutorialManager.isInTut && Singleton<GameDataManager>.Instance.playerData.tutorialState == 1;
	}

	/// <summary>
	/// A missile or mine blast throws the ball away.
	/// </summary>
	public void HitByExplosion(Vector3 pos)
	{
		mRigidbody.AddExplosionForce(30, pos, 15, 1, ForceMode.VelocityChange);
	}

	/// <summary>
	/// The claw pulls the ball toward its owner.
	/// </summary>
	public void OnClaw(GameObject owner)
	{
		Vector3 direction = (owner.transform.position - transform.position).normalized;
		direction.y += 0.7f;
		mRigidbody.AddForce(direction * 30 - mRigidbody.velocity, ForceMode.VelocityChange);
	}

	/// <summary>
	/// Ice and time stop freeze the ball for the ice's time.
	/// </summary>
	public void OnIce()
	{
		if (mRigidbody.isKinematic)
			return;
		StartCoroutine(Freeze());
	}

	IEnumerator Freeze()
	{
		mRigidbody.isKinematic = true;
		mRigidbody.velocity = Vector3.zero;
		yield return Yielder.GetWaitForSeconds(PropsSystem.GetPropTime(PropType.Ice, 0));
		mRigidbody.isKinematic = false;
	}
}
