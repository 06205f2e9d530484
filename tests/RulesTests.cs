/*
 * Each test plays one quick-play rule set from the menu through to its end. It picks the rules by
 * tapping arrow buttons, dismisses the rules tutorial, and then forces the win condition directly.
 * Wrecks are forced through damage calls; goals are forced by moving the balls. Both tests finish
 * by waiting for the result window.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void ADeathMatchEndsWhenEveryRedCarIsWreckedWithTheWrecksAsBluesScore()
	{
		World.SavedPlayer();
		World.Start();
		// Two taps on the right arrow step the rule choice to deathmatch, while the next test's
		// single tap lands on the shot-balls rules.
		World.Run("tap quickPlayBt\nwait 0.2\ntap rulesBt/rightBt\ntap rulesBt/rightBt");
		Assert.Contains("Highland Arena-SP", World.Run("show"));
		// One arrow tap moves the arena selection to pitch index 4.
		World.Run("tap arenaBt/rightBt\ntap playBt");
		Assert.Equal(GameType.Deathmatch, GlobalData.gameType);
		Assert.Equal(4, GlobalData.PitchIdx);
		World.Run("wait 1");
		Assert.Contains("这是另一个竞争规则", World.Run("show"));
		// Fifteen seconds in, the rules tutorial has stopped the game; four background taps then
		// dismiss it and record hasTut[3].
		World.Run("wait 15");
		Assert.Equal(GameState.Stop, GameManager.instance.gameState);
		World.Run("tap bgCollider\ntap bgCollider\ntap bgCollider\ntap bgCollider");
		Assert.True(World.Player.hasTut[3]);
		Assert.False(TutorialManager.isInTut);
		Assert.True(MatchTests.Until(() => GameManager.instance.gameState == GameState.Playing, 12));
		// A deathmatch pitch carries no ball.
		Assert.Null(Singleton<PitchManager>.Instance.ballTrans);
		CarManager cars = Singleton<CarManager>.Instance;
		float light = Singleton<PitchManager>.Instance.GetLightDist();
		World.Run("wait 1");
		// The light distance shrinks over one second of play, so the lit area closes in.
		Assert.True(Singleton<PitchManager>.Instance.GetLightDist() < light);

		foreach (CarBase red in cars.redTeamC)
		{
			// The damage far exceeds any health, so each red car is wrecked with the player as the
			// killer; the 0.1 s wait lets each wreck register before the next.
			red.carHealth.OnDamage(100000, cars.playerController);
			World.Run("wait 0.1");
		}
		// Each red wreck scores one point for blue, 3 in all.
		Assert.Equal(3, GameManager.instance.gameSession.blueScores);
		Assert.True(MatchTests.Until(() => World.Front == WindowName.ResultWin, 4));
		Assert.True(ResultWin.win);
		// Eleven seconds after the result, the red car is still dead, so nothing respawns once the
		// match has ended.
		World.Run("wait 11");
		Assert.True(cars.redTeamC[0].isDead);
		World.NoErrors();
	}

	[Fact]
	public void AShotBallsMatchEndsAfterNineGoals()
	{
		World.SavedPlayer();
		World.Start();
		World.Run("tap quickPlayBt\nwait 0.2\ntap rulesBt/rightBt\ntap playBt");
		Assert.Equal(GameType.ShotBallsMatch, GlobalData.gameType);
		World.Run("wait 1\ntap bgCollider\ntap bgCollider");
		Assert.True(World.Player.hasTut[2]);
		Assert.True(MatchTests.Until(() => GameManager.instance.gameState == GameState.Playing, 12));
		Assert.Null(GameObject.FindObjectOfType(typeof(Delete)));
		PitchManager pitch = Singleton<PitchManager>.Instance;
		for (int i = 0; i < PitchManager.Ball_Num; i++)
		{
			Assert.Equal(GameState.Playing, GameManager.instance.gameState);
			// Alternating the z value between 98.5 and -98.5 drops the balls into the two goals in
			// turn; each scored ball is then deactivated.
			pitch.ballStates[i].ballTransform.position = new Vector3(0, 3, i % 2 == 0 ? 98.5f : -98.5f);
			World.Run("wait 0.1");
			Assert.False(pitch.ballStates[i].ballTransform.gameObject.activeSelf);
		}
		GameSession session = GameManager.instance.gameSession;
		// One goal per ball adds up to nine across both teams.
		Assert.Equal(9, session.blueScores + session.redScores);
		Assert.True(MatchTests.Until(() => World.Front == WindowName.ResultWin, 4));
		World.NoErrors();
	}
}
