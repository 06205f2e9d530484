/*
 * PlayLevelOne walks from the main menu into story level 1 and waits until the match is playing.
 * It also shows that a tap on a locked chapter or level leaves the window unchanged. The win test
 * takes the resulting stars and unlock from that run; the loss test retries instead. The chapter
 * box test seeds 15 chapter stars directly.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
	/// <summary>
	/// From the main menu into story level 1's match, until play starts.
	/// </summary>
	internal static void PlayLevelOne()
	{
		World.SavedPlayer();
		World.Start();
		World.Run("tap storyMode\nwait 0.2");
		Assert.Equal(WindowName.StoryModeChapterWin, World.Front);
		// Chapter 2 is locked on a new save, so the tap leaves the chapter window in front.
		World.Run("tap chapterItems1\nwait 0.2");
		Assert.Equal(WindowName.StoryModeChapterWin, World.Front);
		// Tapping levelItems1 first keeps the level window open because level 2 is locked;
		// levelItems0 then opens level 1's info.
		World.Run("tap chapterItems0\nwait 0.2\ntap levelItems1\nwait 0.2");
		Assert.Equal(WindowName.StoryModeLevelWin, World.Front);
		World.Run("tap levelItems0\nwait 0.2");
		Assert.Equal(WindowName.StoryModeInfoWin, World.Front);
		Assert.Equal(GameMode.Story, GlobalData.gameMode);
		// This picks the first owned weapon and closes the picker, returning to the info window.
		World.Run("tap selectWeapon\ntap weaponItems0/ownBt\ntap closeBt");
		Assert.Equal(WindowName.StoryModeInfoWin, World.Front);
		World.Run("tap nextBt");
		// GameManager is checked for null because the match scene is still loading when polling
		// begins.
		Assert.True(MatchTests.Until(() => GameManager.instance != null && GameManager.instance.gameState == GameState.Playing, 12));
	}

	[Fact]
	public void AWonLevelGivesItsStarsAndOpensTheNextLevel()
	{
		PlayLevelOne();
		// Three taps, with pauses between them, use three weapons, which is what level 1's third
		// mission needs.
		World.Run("tap propBt\nwait 0.3\ntap propBt\nwait 0.3\ntap propBt");
		MatchTests.EndAfterAGoal(true);
		World.Run("tap nextBt\nwait 0.2");
		Assert.Equal(WindowName.LevelResultWin, World.Front);
		PlayerData p = World.Player;
		// Won (bit 0) and three weapons used (level 1's third mission, bit 2); no goal of the player's own.
		Assert.Equal(5, p.levelStar[0]);
		// A levelStar of 5 is binary 101, two stars, so the chapter total becomes 2.
		Assert.Equal(2, p.chapterStar[0]);
		// currentLevel 1 unlocks the second level only, matching the lock sprites checked below.
		Assert.Equal(1, p.currentLevel);
		World.Run("tap nextBt\nwait 0.5");
		Assert.Equal(WindowName.StoryModeLevelWin, World.Front);
		Assert.False(GameHost.Program.Find("levelItems1/lockSprite").GetComponent<UISprite>().enabled);
		Assert.True(GameHost.Program.Find("levelItems2/lockSprite").GetComponent<UISprite>().enabled);
		World.NoErrors();
	}

	[Fact]
	public void ALostLevelChangesNoProgress()
	{
		PlayLevelOne();
		MatchTests.EndAfterAGoal(false);
		World.Run("tap nextBt\nwait 0.2");
		Assert.Equal(0, World.Player.levelStar[0]);
		Assert.Equal(0, World.Player.currentLevel);
		// Retry restarts the same level without going back through the menus.
		World.Run("tap retryBt\nwait 0.2");
		Assert.True(MatchTests.Until(() => GameManager.instance.gameState == GameState.Playing, 12));
		// LevelResultView.Start reads the label of the next button, which a lost level hides.
		World.NoErrors("LevelResultView.Start");
	}

	[Fact]
	public void AChapterWithFifteenStarsPaysItsBoxOnce()
	{
		// Fifteen stars meet the first box's requirement.
		World.SavedPlayer(p => p.chapterStar[0] = 15);
		World.Start();
		// The box is tapped twice; the coin and flag checks show that the second tap pays nothing
		// more.
		World.Run("tap storyMode\nwait 0.2\ntap chapterItems0\nwait 0.2\ntap boxSprite1\ntap boxSprite1");
		// The starting 2000 coins plus the box's 1000 give 3000.
		Assert.Equal(3000, World.Player.coin);
		Assert.Equal(3, World.Player.wheelCoin);
		Assert.True(World.Player.hasGetChapterBox[0]);
		World.NoErrors();
	}
}
