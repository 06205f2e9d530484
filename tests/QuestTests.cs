/*
 * Each test seeds a saved player record, starts the game and drives its UI with host commands that
 * tap objects by path. It then checks the live player data, the front window and the cup badge
 * sprite. The first test follows one daily quest from progress through claim; the second backdates
 * the quest dates so start-up rolls new quests.
 */
using System;
using UnityEngine;
using Xunit;

public class QuestTests
{
	[Fact]
	public void ASpinAdvancesItsQuestWhoseFinishLightsTheCupBadgeAndWhoseClaimPaysOnce()
	{
		World.SavedPlayer(p =>
		{
			// One wheel coin allows exactly one spin, so the spin-based quest reaches a count of
			// 1.
			p.wheelCoin = 1;
			// With both of these tutorials marked seen, tapping the cup opens the window directly;
			// the second test leaves hasTut[0] unset and gets the tutorial.
			p.hasTut[0] = p.hasTut[1] = true;
			// Today's date keeps start-up from rolling new daily quests, which is why the seeded
			// types survive.
			p.dailyQuestDate = DateTime.Now.ToString("yyyy-MM-dd");
			// Quest type 2 sits in slot 0, so dailyItems0 and questDailyData[2] both refer to it.
			p.dailyQuestType = new int[] { 2, 0, 1 };
		});
		World.Start();
		UISprite badge = GameHost.Program.Find("cupNewSprite").GetComponent<UISprite>();
		Assert.False(badge.enabled);
		Assert.Equal(new[] { 2, 0, 1 }, World.Player.dailyQuestType);

		// The ten-second wait lets the wheel finish spinning before the quest count is read.
		World.Run("tap wheelBt\ntap spinBt\nwait 10");
		Assert.Equal(1, World.Player.dailyQuestNum[0]);
		World.Run("tap closeBt");
		Assert.True(badge.enabled);

		int coin = World.Player.coin;
		World.Run("tap cupBt");
		Assert.Equal(WindowName.AchievementWin, World.Front);
		Assert.Contains("Spin the lucky wheel 1 time", World.Run("show"));
		World.Run("tap dailyItems0/getBt");
		// The payout is the reward of quest type 2 as read from the CSV data.
		Assert.Equal(coin + CSVData.instance.questDailyData[2].reward, World.Player.coin);
		Assert.Null(GameHost.Program.Find("dailyItems0/getBt"));
		Assert.True(GameHost.Program.Find("dailyItems0/doneObj") != null);
		World.Run("tap closeBt");
		Assert.False(badge.enabled);
		// The coin total is checked again after closing the window, which shows the claim paid
		// exactly once.
		Assert.Equal(coin + CSVData.instance.questDailyData[2].reward, World.Player.coin);
		World.NoErrors();
	}

	[Fact]
	public void ANewDayAndANewWeekGiveNewQuestsWhileTheLevelListShowsItsTipOnce()
	{
		World.SavedPlayer(p =>
		{
			p.playerLevel = 2;
			// A year-2000 date for both quest lists makes start-up treat this as both a new day
			// and a new week.
			p.dailyQuestDate = p.weeklyQuestDate = "2000-01-01";
			p.dailyQuestNum = new int[] { 5, 5, 5 };
			p.weeklyQuestGot = new bool[] { true, true, true };
		});
		World.Start();
		PlayerData player = World.Player;
		Assert.Equal(new[] { 0, 0, 0 }, player.dailyQuestNum);
		Assert.Equal(new[] { false, false, false }, player.weeklyQuestGot);
		// Three distinct values mean the new daily quests have no duplicate type.
		Assert.Equal(3, new System.Collections.Generic.HashSet<int>(player.dailyQuestType).Count);

		World.Run("tap cupBt");
		Assert.True(TutorialManager.isInTut);
		// Two taps step through the cup tutorial's pages, and the tutorial is then recorded as
		// seen.
		World.Run("tap bgCollider\ntap bgCollider");
		Assert.True(player.hasTut[0]);
		string show = World.Run("show");
		Assert.Contains(CSVData.instance.GetPlayerLevelData(2).content, show);
		Assert.DoesNotContain(CSVData.instance.GetPlayerLevelData(3).content, show);
		World.NoErrors();
	}
}
