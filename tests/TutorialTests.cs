/*
 * A single test runs the first-start tutorial on an empty save, from the team choice through the
 * guided match and the garage purchase. It restarts the game partway through to show the tutorial
 * resumes from the saved state. It ends when story level 2 starts outside the tutorial. The Taps
 * helper sends repeated single-tap commands.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void Taps(string path, int times)
	{
		// Each tap is sent as its own Run call.
		for (int i = 0; i < times; i++)
			World.Run("tap " + path);
	}

	[Fact]
	public void AFirstStartRunsTheTutorialFromTheTeamChoiceToStoryLevelTwo()
	{
		World.Fresh();
		World.Start();
		// On a fresh save the team choice appears within three seconds, with the tutorial already
		// active.
		Assert.True(MatchTests.Until(() => GameHost.Program.Find("team1") != null, 3));
		Assert.True(TutorialManager.isInTut);
		World.Run("tap team1");
		Assert.Equal(1, World.Player.myTeamIdx);
		// Choosing team 1 sets the team index and moves tutorialState from its initial value to 1.
		Assert.Equal(1, World.Player.tutorialState);
		Taps("bgCollider", 4);
		Assert.Contains("Drag left button to move", World.Run("show"));

		// The joystick drag is held until the DiBiao(Clone) marker disappears, meaning the car
		// reached it.
		World.Run("drag joystic 0 60");
		Assert.True(MatchTests.Until(() => GameHost.Program.Find("DiBiao(Clone)") == null, 5));
		World.Run("release joystic");
		Assert.True(MatchTests.Until(() => World.Run("show").Contains("TAP WEAPON BUTTON"), 10));
		World.Run("tap bgCollider\ntap propBt");
		// The tutorial's weapon shot kills the second red car within two seconds.
		Assert.True(MatchTests.Until(() => Singleton<CarManager>.Instance.redTeamC[1].isDead, 2));
		Assert.Contains("RUSH to the ball", World.Run("show"));
		World.Run("tap bgCollider");
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);

		World.Run("drag joystic 0 60");
		// While the joystick is held the game is frozen at time scale 0, waiting for the boost
		// press; the boost then restores it to 1.
		Assert.Equal(0, Time.timeScale);
		World.Run("press boostBt\nwait 0.2\nrelease boostBt\nrelease joystic");
		Assert.Equal(1, Time.timeScale);
		// Placing the ball at z 98.5 puts it in a goal, which completes the tutorial match and
		// sets tutorialState 2.
		Singleton<PitchManager>.Instance.ballTrans.position = new Vector3(0, 3, 98.5f);
		World.Run("wait 0.1");
		Assert.Equal(2, World.Player.tutorialState);
		Assert.True(MatchTests.Until(() => World.Front == WindowName.ResultWin, 4));

		World.Run("tap nextBt");
		Assert.Equal(WindowName.LevelResultWin, World.Front);
		Assert.NotNull(GameHost.Program.Find("showPanel/nextBt"));
		World.Run("tap nextBt\nwait 0.5");
		Assert.Equal(WindowName.GarageWin, World.Front);
		// After the restart the garage reopens on the same save, so the tutorial resumes at the
		// garage step.
		World.Restart();
		Assert.Equal(WindowName.GarageWin, World.Front);
		Taps("bgCollider", 3);
		World.Run("tap buyBt");
		Assert.True(World.Player.hasBoughtOrnament[1]);
		// The ornament purchase advances tutorialState to at least 3.
		Assert.True(World.Player.tutorialState >= 3);
		Taps("bgCollider", 4);
		// These taps lead through the menus to level index 1 with the first weapon selected.
		foreach (string step in new[] { "matchBt", "storyMode", "chapterItems0", "levelItems1", "selectWeapon", "showPanel/ownBt", "closeBt" })
			World.Run("tap " + step);
		Assert.Equal(WindowName.StoryModeInfoWin, World.Front);
		Assert.Equal(1, GlobalData.level);
		Assert.Equal(0, World.Player.weaponID);
		World.Run("tap nextBt");
		// Starting story level 2 ends the tutorial.
		Assert.False(TutorialManager.isInTut);
		Assert.True(MatchTests.Until(() => GameManager.instance != null && GameManager.instance.gameState == GameState.Playing, 12));
		World.NoErrors();
	}
}
