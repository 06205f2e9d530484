/*
 * Exercises the lucky wheel: buying a spin with coins, spinning with a fixed seed and checking
 * that the prize in the window was granted, then the tutorial tip and the video reward.
 * InTheWindow finds the prize by where it sits, not by any result the wheel reports.
 */
using UnityEngine;
using Xunit;

public class LuckyWheelTests
{
	/// <summary>
	/// Returns the first WheelItem whose local y lies strictly between -90 and -30, or null if
	/// there is none.
	/// </summary>
	static WheelItem InTheWindow()
	{
		foreach (WheelItem item in Object.FindObjectsOfType(typeof(WheelItem)))
		{
			float y = item.transform.localPosition.y;
			if (y > -90 && y < -30)
				return item;
		}
		return null;
	}

	[Fact]
	public void ScrewsBuyASpinWhichSpendsItsCoinAndGrantsThePrizeThatStopsInTheWindow()
	{
		World.SavedPlayer(p => { p.coin = 1000; p.hasTut[1] = true; });
		World.Start();
		// Seeds Random so that a spin drawing on it comes out the same in each run.
		Random.InitState(3);
		World.Run("tap wheelBt");
		Assert.Equal(WindowName.LuckyWheelWin, World.Front);
		// 1000 coins buy one wheel coin and leave 0, so the second tap buys nothing.
		World.Run("tap buy1Bt");
		Assert.Equal(1, World.Player.wheelCoin);
		Assert.Equal(0, World.Player.coin);
		World.Run("tap buy1Bt");
		Assert.Equal(1, World.Player.wheelCoin);

		PlayerData before = World.Player;
		int gem = before.gem, exp = before.exp, level = before.playerLevel;
		World.Run("tap spinBt");
		Assert.Equal(0, World.Player.wheelCoin);
		Assert.Equal(1, World.Player.luckWheelTimes);
		// Ten seconds lets the wheel come to rest before the window is read.
		World.Run("wait 10");
		WheelItem won = InTheWindow();
		LuckyWheelData row = CSVData.instance.luckyWheelData[won.row];
		// Gem prizes add their amount, coin prizes make the coins equal to it because they were 0,
		// and experience only needs exp or level to change. Other types mark the item as held.
		switch (row.type)
		{
			case "50001": Assert.Equal(gem + won.amount, World.Player.gem); break;
			case "50002": Assert.True(World.Player.exp != exp || World.Player.playerLevel != level); break;
			case "50004": Assert.Equal(won.amount, World.Player.coin); break;
			default: Assert.True(World.Player.HasGetWheelItem[won.row]); break;
		}
		Assert.True(GameHost.Program.Find("rewardItem/Reward").activeInHierarchy);

		// With no wheel coin left the spin does nothing, and luckWheelTimes stays 1.
		World.Run("tap spinBt\nwait 1");
		Assert.Equal(1, World.Player.luckWheelTimes);
		World.NoErrors();
	}

	[Fact]
	public void TheFirstOpenShowsTheWheelTipAndEveryThirdVideoGivesAWheelCoin()
	{
		World.SavedPlayer();
		World.Start();
		World.Run("tap wheelBt");
		Assert.True(TutorialManager.isInTut);
		Assert.Contains("Welcome to the vegas!", World.Run("show"));
		// Three taps on the background step through the tip and set hasTut[1].
		World.Run("tap bgCollider\ntap bgCollider\ntap bgCollider");
		Assert.True(World.Player.hasTut[1]);
		Assert.False(TutorialManager.isInTut);

		// Two videos give nothing, and the third gives one wheel coin.
		World.Run("tap spinVideoBt\ntap spinVideoBt");
		Assert.Equal(0, World.Player.wheelCoin);
		World.Run("tap spinVideoBt");
		Assert.Equal(1, World.Player.wheelCoin);
		Assert.Contains("x1", World.Run("show"));
		Assert.True(GameHost.Program.Find("VideoAds/VideoReward").activeInHierarchy);
		World.NoErrors();
	}
}
