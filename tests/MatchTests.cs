/*
 * Runs whole football matches through the scripted host and holds helpers used by other test
 * classes. Until polls a condition between half-second waits, QuickPlay starts a match for a saved
 * player, and EndAfterAGoal forces a goal and an early end. The tests move the ball and cars
 * directly through their transforms, then let game time pass to check scores, the replay, half
 * time, AI moves, joystick driving and pause.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Runs up to the given seconds until the condition holds.
	/// </summary>
	public static bool Until(System.Func<bool> condition, float seconds)
	{
		// The condition is checked before each wait and once more at the end. A 12-second limit
		// allows up to 24 waits, and a condition that already holds costs none.
		for (float t = 0; t < seconds && !condition(); t += 0.5f)
			World.Run("wait 0.5");
		return condition();
	}

	/// <summary>
	/// A player past the tutorial starts a quick-play football match and waits for play.
	/// </summary>
	internal static void QuickPlay()
	{
		World.SavedPlayer();
		World.Start();
		World.Run("tap quickPlayBt\nwait 0.2\ntap playBt");
		// Twelve seconds covers the countdown, during which the state is still Stop.
		Assert.True(Until(() => GameManager.instance.gameState == GameState.Playing, 12));
	}

	/// <summary>
	/// Puts the ball into the red door (blue scores) or the blue one, ends the match as time-out
	/// does, and waits for the result screen.
	/// </summary>
	internal static void EndAfterAGoal(bool blueScores)
	{
		// z 98.5 is the door that gives blue a goal and -98.5 the other one. The 0.1-second wait
		// lets the goal count before GameOver ends the match.
		Singleton<PitchManager>.Instance.ballTrans.position = new Vector3(0, 3, blueScores ? 98.5f : -98.5f);
		World.Run("wait 0.1");
		GameManager.instance.GameOver();
		Assert.True(Until(() => World.Front == WindowName.ResultWin, 4));
	}

	[Fact]
	public void AQuickPlayMatchRunsFromTheCountdownThroughAGoalAndHalfTimeToTheResult()
	{
		string dir = World.SavedPlayer();
		World.Start();
		World.Run("tap quickPlayBt\nwait 0.2\ntap playBt\nwait 2");
		Assert.Equal(GameType.NormalMatch, GlobalData.gameType);
		GameManager game = GameManager.instance;
		Assert.Equal(GameState.Stop, game.gameState);
		Assert.True(Until(() => game.gameState == GameState.Playing, 10));
		// While playing, the clock runs down, so one second lowers gameTimeLeft.
		float clock = game.gameSession.gameTimeLeft;
		World.Run("wait 1");
		Assert.True(game.gameSession.gameTimeLeft < clock);

		Transform ball = Singleton<PitchManager>.Instance.ballTrans;
		int blue = game.gameSession.blueScores;
		// This is the spot EndAfterAGoal uses for a blue goal. The score must rise by one, and
		// within three seconds a replay stops play until replayBg is tapped.
		ball.position = new Vector3(0, 3, 98.5f);
		World.Run("wait 0.1");
		Assert.Equal(blue + 1, game.gameSession.blueScores);
		Assert.True(Until(() => Singleton<Replay>.Instance.isReplay, 3));
		Assert.Equal(GameState.Stop, game.gameState);
		World.Run("tap replayBg");
		Assert.False(Singleton<Replay>.Instance.isReplay);
		Assert.True(Until(() => game.gameState == GameState.Playing, 5));

		// Allows up to 60 seconds for the first half to run out.
		Assert.True(Until(() => World.Front == WindowName.HalfTimeWin, 60));
		World.Run("tap continueBt\nwait 0.5");
		Assert.Equal(WindowName.GameWin, World.Front);
		Assert.True(Until(() => game.gameState == GameState.Playing, 5));
		Assert.Equal(2, game.gameSession.currentHalf);
		// Eight seconds into the second half, the ball must be free and off its kickoff point.
		// Each keeper, index 2 of its team, must be within 20 on z of its door, whose z is kept in
		// myDoorPos.y.
		World.Run("wait 8");
		Assert.False(ball.rigidbody.isKinematic);
		Assert.NotEqual(new Vector3(0, 1.5f, 0), ball.position);
		CarManager cars = Singleton<CarManager>.Instance;
		foreach (CarBase keeper in new[] { cars.blueTeamC[2], cars.redTeamC[2] })
			Assert.True(Mathf.Abs(keeper.mTransform.position.z - ((AICarController)keeper).myDoorPos.y) < 20);

		Assert.True(Until(() => World.Front == WindowName.ResultWin, 70));
		ResultWin result = (ResultWin)Singleton<UIManager>.Instance.currentWin;
		Assert.Equal(game.gameSession.blueScores > game.gameSession.redScores, ResultWin.win);
		// The saved coins are the 2000 start plus the match reward. doubleVideoBt adds the reward
		// once more and then goes away.
		PlayerData saved = (PlayerData)DataHelper.Load(Path.Combine(dir, "abf2e34b"));
		Assert.Equal(2000 + result.Reward, saved.coin);
		World.Run("tap doubleVideoBt");
		Assert.Equal(2000 + 2 * result.Reward, World.Player.coin);
		Assert.Null(GameHost.Program.Find("doubleVideoBt"));
		World.Run("tap nextBt\nwait 0.5");
		Assert.Equal(WindowName.MainWin, World.Front);
		World.NoErrors();
	}

	[Fact]
	public void AnAIAttackerGetsABallOffTheWallTowardTheRivalDoor()
	{
		QuickPlay();
		CarManager cars = Singleton<CarManager>.Instance;
		// Leaves only red car 0, with the ball at rest by the side wall at x -58.5. That car must
		// push it past z -70, toward the blue end, within five seconds.
		foreach (CarBase car in cars.blueTeamC)
			car.gameObject.SetActive(false);
		cars.redTeamC[1].gameObject.SetActive(false);
		cars.redTeamC[2].gameObject.SetActive(false);
		Transform ball = Singleton<PitchManager>.Instance.ballTrans;
		ball.position = new Vector3(-58.5f, 1.5f, -40);
		ball.rigidbody.velocity = Vector3.zero;
		cars.redTeamC[0].mTransform.position = new Vector3(-30, 0, 0);
		Assert.True(Until(() => ball.position.z < -70, 5));
		World.NoErrors();
	}

	[Fact]
	public void ThePlayerCarThatAWallHoldsTurnsAwayWhenSteeredAway()
	{
		QuickPlay();
		CarBase player = Singleton<CarManager>.Instance.playerController;
		// Puts the car at x 55 facing +x, toward the wall.
		player.mTransform.position = new Vector3(55, 0, 0);
		player.mTransform.rotation = Quaternion.LookRotation(Vector3.right);
		// The camera looks from behind the car at the ball in the middle: down drives into the wall.
		World.Run("drag joystic 0 -60\nwait 1.5");
		// x above 58 shows the car pressed into the wall. Steering the other way must bring it
		// back below 55 within two seconds.
		Assert.True(player.mTransform.position.x > 58);
		World.Run("release joystic\ndrag joystic 0 60\nwait 2");
		Assert.True(player.mTransform.position.x < 55);
		World.NoErrors();
	}

	[Fact]
	public void ThePlayerDrivesWithTheJoystickBoostsAndPausesWhileTheAIGoesForTheBall()
	{
		QuickPlay();
		GameManager game = GameManager.instance;
		CarBase player = Singleton<CarManager>.Instance.playerController;
		Vector3 start = player.mTransform.position;
		World.Run("drag joystic 0 60\nwait 1.5");
		// A full upward drag reads as (0, 1) and must carry the car more than 5 units along z in
		// 1.5 seconds.
		Assert.Equal(new Vector2(0, 1), game.gameWin.gameView.joystic.currentNPosition);
		Assert.True(player.mTransform.position.z > start.z + 5);
		float fuel = player.boostNum;
		// Holding boostBt turns boost on and uses up boostNum; releasing it turns boost off.
		World.Run("press boostBt\nwait 0.5");
		Assert.True(player.isBoost);
		Assert.True(player.boostNum < fuel);
		World.Run("release boostBt\nrelease joystic");
		Assert.False(player.isBoost);
		Assert.NotEqual(new Vector3(0, 1.5f, 0), Singleton<PitchManager>.Instance.ballTrans.position);

		World.Run("tap pauseBt\nwait 0.2");
		Assert.Equal(WindowName.PauseWin, World.Front);
		// While paused the clock does not move; after resume it runs again.
		float clock = game.gameSession.gameTimeLeft;
		World.Run("wait 1");
		Assert.Equal(clock, game.gameSession.gameTimeLeft);
		World.Run("tap resumeBt\nwait 0.5");
		Assert.Equal(WindowName.GameWin, World.Front);
		Assert.True(game.gameSession.gameTimeLeft < clock);

		// The camera behind the car looks up at it when the car is high above the ground.
		World.Run("tap changeCamBt\nwait 1");
		// Lifts the car 12 units and gives the camera 0.05 seconds to follow.
		player.mTransform.position += new Vector3(0, 12, 0);
		World.Run("wait 0.05");
		Assert.True(Camera.main.transform.forward.y > 0);
		World.NoErrors();
	}
}
