/*
 * Checks the daily bonus window that opens at start for a player saved with the third SavedPlayer
 * flag set. The first test claims day one and reopens the window to see it marked; the second
 * backdates the last claim in PlayerPrefs so that day two is open.
 */
using System;
using UnityEngine;
using Xunit;

public class DailyBonusTests
{
	[Fact]
	public void OnTheFirstDayTheBonusOpensByItselfPaysDayOneOnceAndThenShowsItClaimed()
	{
		World.SavedPlayer(null, false, true);
		World.Start();
		Assert.Equal(WindowName.DailyBonusWin, World.Front);
		World.Run("tap claimBt");
		// From the 2000 coins a saved player starts with, day one adds 1000 coins and one wheel
		// coin.
		Assert.Equal(3000, World.Player.coin);
		Assert.Equal(1, World.Player.wheelCoin);
		Assert.True(GameHost.Program.Find("rewardItem/Reward").activeInHierarchy);
		Assert.Null(GameHost.Program.Find("claimBt"));
		World.Run("tap closeBt");
		Assert.Equal(WindowName.MainWin, World.Front);

		World.Run("tap sevenDayBt");
		Assert.Equal(WindowName.DailyBonusWin, World.Front);
		Assert.Null(GameHost.Program.Find("claimBt"));
		Assert.True(GameHost.Program.Find("dailyItems0/claimedMark").activeInHierarchy);
		Assert.Null(GameHost.Program.Find("dailyItems1/claimedMark"));
		Assert.Equal(3000, World.Player.coin);
		World.NoErrors();
	}

	[Fact]
	public void WithTheLastClaimDatedYesterdayDayTwoIsOpen()
	{
		World.SavedPlayer(null, false, true);
		// One day claimed, dated yesterday in yyyy-MM-dd form, leaves the next day due today.
		PlayerPrefs.SetInt("Platform.BonusDays", 1);
		PlayerPrefs.SetString("Platform.BonusDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
		World.Start();
		Assert.Equal(WindowName.DailyBonusWin, World.Front);
		Assert.Equal(95, GameHost.Program.Find("claimBt").transform.localPosition.x);
		Assert.True(GameHost.Program.Find("dailyItems0/claimedMark").activeInHierarchy);
		World.Run("tap claimBt");
		Assert.Equal(3000, World.Player.coin);
		// After today's claim the bonus count reads -1.
		Assert.Equal(-1, Platform.GetBonusCount());
		World.NoErrors();
	}
}
