using System.IO;
using UnityEngine;
using Xunit;

public class GarageTests
{
	[Fact]
	public void ThePlayerBuysTheCheapestWheelNotOwnedEquipsItAndCannotBuyWhatCostsMore()
	{
		string dir = World.SavedPlayer();
		World.Start();
		World.Run("tap garageBt\nwait 0.2\ntap smallBt1");
		TyreData[] tyres = CSVData.instance.tyreData;
		// Finds the cheapest and dearest wheels with unit 0 from id 2 on, since a new player
		// already owns id 1. Ids count from 1 and index the table at id - 1.
		int cheapest = 2, dearest = 2;
		for (int id = 2; id <= tyres.Length; id++)
		{
			if (tyres[id - 1].unit != 0)
				continue;
			if (tyres[id - 1].cost < tyres[cheapest - 1].cost) cheapest = id;
			if (tyres[id - 1].cost > tyres[dearest - 1].cost) dearest = id;
		}
		int cost = tyres[cheapest - 1].cost;
		// The test relies on the cheapest fitting into 2000 coins and the dearest not fitting into
		// what is left: a cost of 800 leaves 1200, so the dearest must cost more than 1200.
		Assert.True(cost <= 2000 && tyres[dearest - 1].cost > 2000 - cost);

		// Item objects are numbered from 0, so wheel id n is carItems(n - 1).
		World.Run("tap content1/carItems" + (cheapest - 1));
		Assert.Equal(cheapest, Singleton<UIScene>.Instance.currentWheelID);
		Assert.Contains(tyres[cheapest - 1].special, World.Run("show"));
		World.Run("tap buyBt");
		Assert.Equal(2000 - cost, World.Player.coin);
		Assert.True(World.Player.hasBoughtWheel[cheapest]);
		World.Run("tap equipBt");
		// The file read after equipping holds both the purchase and the chosen wheel.
		PlayerData saved = (PlayerData)DataHelper.Load(Path.Combine(dir, "abf2e34b"));
		Assert.Equal(cheapest, saved.wheelID);
		Assert.True(saved.hasBoughtWheel[cheapest]);

		// This purchase costs more than is left, so the coins and ownership stay as they were.
		World.Run("tap content1/carItems" + (dearest - 1) + "\ntap buyBt");
		Assert.Equal(2000 - cost, World.Player.coin);
		Assert.False(World.Player.hasBoughtWheel[dearest]);
		World.NoErrors();
	}

	[Fact]
	public void TheArrowsStepThePreviewAndBackReturnsToTheMenuWithTheEquippedCar()
	{
		World.SavedPlayer();
		World.Start();
		// rightBt steps currentCarID from 0 to 1 and marks that item selected.
		World.Run("tap garageBt\nwait 0.2\ntap rightBt");
		Assert.Equal(1, Singleton<UIScene>.Instance.currentCarID);
		Assert.Equal("biankuang1_hong", GameHost.Program.Find("content0/carItems1/boardSprite").GetComponent<UISprite>().spriteName);
		Assert.True(GameHost.Program.Find("content0/carItems1/Selectd").activeSelf);
		// Two left steps go from 1 to 0 and then wrap to 7.
		World.Run("tap leftBt\ntap leftBt");
		Assert.Equal(7, Singleton<UIScene>.Instance.currentCarID);
		// Back drops the preview and puts the equipped car 0 back.
		World.Run("back\nwait 0.2");
		Assert.Equal(WindowName.MainWin, World.Front);
		Assert.Equal(0, Singleton<UIScene>.Instance.currentCarID);
		World.NoErrors();
	}

	[Fact]
	public void TheFireAndOrnamentTabsBuyAndEquipWithScrewsTakenOnceEachAndWeaponTenHasItsPicture()
	{
		string dir = World.SavedPlayer(p => p.coin = 7000);
		World.Start();
		// Buys and equips item 1 on tab 4 and then on tab 3, which the coin check below ties to
		// the fire and decor tables.
		World.Run("tap garageBt\nwait 0.2\ntap smallBt4\ntap content4/carItems1\ntap buyBt\ntap equipBt");
		World.Run("tap smallBt3\ntap content3/carItems1\ntap buyBt\ntap equipBt");
		PlayerData saved = (PlayerData)DataHelper.Load(Path.Combine(dir, "abf2e34b"));
		// Each cost is taken once. The fire id matches the row index, while the ornament id is one
		// higher, so the same carItems1 gives fireID 1 but orID 2.
		Assert.Equal(7000 - CSVData.instance.fireData[1].cost - CSVData.instance.decorData[1].cost, saved.coin);
		Assert.Equal(1, saved.fireID);
		Assert.Equal(2, saved.orID);
		// Selecting the weapon tab's fourth item must give the preview weapon's shared material a
		// texture.
		World.Run("tap smallBt5\ntap content5/carItems3");
		Assert.NotNull(GameHost.Program.Find("moodBox/weapon").GetComponent<Renderer>().sharedMaterial.mainTexture);
		World.NoErrors();
	}

	[Fact]
	public void AnUnownedCarOpensOnItsBuyButtonAndTheResultsBoostOpensOnTheFirstOrnamentToBuy()
	{
		// With car 0 not owned, the garage opens on a buy button for it.
		World.SavedPlayer(p => p.hasBoughtCar[0] = false);
		World.Start();
		World.Run("tap garageBt\nwait 0.2");
		Assert.NotNull(GameHost.Program.Find("buyBt"));
		World.NoErrors();

		// Loses level one, then follows the boost button from the results to the garage, which
		// must open on ornament 1 with buy shown and neither equip nor own.
		StoryTests.PlayLevelOne();
		MatchTests.EndAfterAGoal(false);
		World.Run("tap nextBt\nwait 0.2\ntap boostBt\nwait 0.5");
		Assert.Equal(WindowName.GarageWin, World.Front);
		Assert.Equal(1, Singleton<UIScene>.Instance.currentOrID);
		Assert.NotNull(GameHost.Program.Find("buyBt"));
		Assert.Null(GameHost.Program.Find("equipBt"));
		Assert.Null(GameHost.Program.Find("ownBt"));
		World.NoErrors("LevelResultView.Start");
	}
}
