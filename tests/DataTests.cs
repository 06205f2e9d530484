/*
 * Tests GameDataManager without the UI: battle power sums, creating and reloading the saved
 * PlayerData, a new record for a broken save, and the counters that CoinNum updates. Each test
 * starts from World.Fresh, which returns the save folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void TheStarterCarsBattlePowerIsTheSumOfItsRows()
	{
		World.Fresh();
		CSVData d = CSVData.instance;
		GameDataManager gdm = World.Make<GameDataManager>();
		// Adds row 0 of the car, player level, tyre and rocket tables; a last argument of 0 adds
		// no decor row, while 3 adds decorData[2].
		int expected = d.carItemData[0].bp + d.playerLevelData[0].bp + d.tyreData[0].bp + d.rocketData[0].bp;
		Assert.Equal(expected, gdm.GetBPValue(0, 1, 1, 0));
		Assert.Equal(expected + d.decorData[2].bp, gdm.GetBPValue(0, 1, 1, 3));
	}

	[Fact]
	public void ANewPlayerGetsTheStarterRecordWhichTheNextStartLoadsBack()
	{
		string dir = World.Fresh();
		GameDataManager first = World.Make<GameDataManager>();
		PlayerData p = first.playerData;
		Assert.Equal(0, p.carID);
		Assert.True(p.hasBoughtCar[0] && p.hasBoughtVent[1] && p.hasBoughtWheel[1] && p.hasBoughtFire[0] && p.hasBoughtWeapon[0]);
		Assert.Equal(2000, p.coin);
		Assert.Equal(7, p.deathCup.Length);
		Assert.True(File.Exists(Path.Combine(dir, "abf2e34b")));

		// wheelCoin is only set on the object, yet it loads back, so setting CoinNum writes the
		// whole record.
		p.wheelCoin = 4;
		first.CoinNum = 1200;
		GameDataManager second = World.Make<GameDataManager>();
		Assert.NotSame(p, second.playerData);
		Assert.Equal(1200, second.playerData.coin);
		Assert.Equal(4, second.playerData.wheelCoin);
		Assert.NotNull(second.playerData.normalMatchCup[6]);
	}

	[Fact]
	public void AnUnreadableSaveStartsANewRecord()
	{
		string dir = World.Fresh();
		// A save cut off in the middle of its XML.
		File.WriteAllText(Path.Combine(dir, "abf2e34b"), "<PlayerData><coin>12");
		Assert.Equal(2000, World.Make<GameDataManager>().playerData.coin);
	}

	[Fact]
	public void SpentScrewsCountTowardQuest13AndEarnedOnesTowardCoinGet()
	{
		World.Fresh();
		GameDataManager gdm = World.Make<GameDataManager>();
		PlayerData p = gdm.playerData;
		p.dailyQuestType = new int[] { 1, 0, 0 };
		int changes = 0;
		GameDataManager.onCoinNumChange = v => changes++;

		// Going from 2000 to 1500 spends 500, which is counted in dailyQuestNum[1] and fires
		// onCoinNumChange once.
		gdm.CoinNum = 1500;
		Assert.Equal(new[] { 0, 500, 0 }, p.dailyQuestNum);
		Assert.Equal(1, changes);

		// Setting the same value again fires no change.
		gdm.CoinNum = 1500;
		Assert.Equal(1, changes);

		// Rising to 2500 earns 1000, counted in coinGet and not in the quest array.
		gdm.CoinNum = 2500;
		Assert.Equal(1000, p.coinGet);
		Assert.Equal(new[] { 0, 500, 0 }, p.dailyQuestNum);

		gdm.CoinNum = 0;
		Assert.Equal(2000, p.dailyQuestNum[1]);
	}
}
