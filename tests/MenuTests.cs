/*
 * Tests the menu paths: where a saved player starts, the garage and settings windows, the exit
 * reached with back, the sale window's payment check, and the more-games red dot. Two tests check
 * that quitting writes the settings file, once through World and once by feeding Program.Main a
 * console script.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void APlayerPastTheTutorialStartsOnTheMainMenuFromWhichTheGarageOpensAndBackReachesTheExit()
	{
		World.SavedPlayer();
		World.Start();
		Assert.Equal(WindowName.MainWin, World.Front);
		Assert.NotNull(Singleton<UIScene>.Instance.currentCar);
		World.Run("tap garageBt\nwait 0.2");
		Assert.Equal(WindowName.GarageWin, World.Front);
		World.NoErrors();

		string dir = World.SavedPlayer();
		World.Start();
		// moreGames sets hasShowMoreGameRedDot, and back from the main menu quits. The file read
		// afterwards must hold the flag.
		World.Run("tap moreGames\nback");
		Assert.True(Engine.quitting);
		Assert.Contains("<hasShowMoreGameRedDot>true<", File.ReadAllText(Path.Combine(dir, "ce23dda1")));
		World.NoErrors();
	}

	[Fact]
	public void TheEndOfTheHostsInputQuitsTheGameWhichSavesOnItsWayOut()
	{
		string dir = World.SavedPlayer();
		// The script comes from standard input; once it runs out the host quits, and the file
		// shows the flag saved.
		Console.SetIn(new StringReader("wait 2\ntap moreGames"));
		GameHost.Program.Main(new string[0]);
		Assert.True(Engine.quitting);
		Assert.Contains("<hasShowMoreGameRedDot>true<", File.ReadAllText(Path.Combine(dir, "ce23dda1")));
	}

	[Fact]
	public void SettingsAndMoreGamesWorkAndTheSaleCannotBeBoughtWithoutPayment()
	{
		// The second SavedPlayer flag opens the sale window first, offering carItemData row 3.
		World.SavedPlayer(null, true);
		World.Start();
		Assert.Equal(WindowName.SaleWin, World.Front);
		Assert.Contains(CSVData.instance.carItemData[3].name, World.Run("show"));
		// Without purchaseApproved, buying leaves car 3 unowned and the window open. With it, the
		// purchase goes through and the window returns to the main menu.
		World.Run("tap buyBt");
		Assert.False(World.Player.hasBoughtCar[3]);
		Assert.Equal(WindowName.SaleWin, World.Front);
		World.Run("tap closeBt");
		Assert.Equal(WindowName.MainWin, World.Front);
		Platform.purchaseApproved = true;
		World.Run("tap saleBt\ntap buyBt");
		Assert.True(World.Player.hasBoughtCar[3]);
		Assert.Equal(WindowName.MainWin, World.Front);

		World.Run("tap settingBt");
		Assert.Equal(WindowName.SettingWin, World.Front);
		World.Run("back");
		Assert.Equal(WindowName.MainWin, World.Front);

		// The new-games sprite shows until moreGames is tapped, which sets the flag and hides the
		// sprite.
		Assert.True(GameHost.Program.Find("moreGameNewSprite").GetComponent<UISprite>().enabled);
		World.Run("tap moreGames");
		Assert.True(Singleton<GameDataManager>.Instance.gameSetting.hasShowMoreGameRedDot);
		Assert.False(GameHost.Program.Find("moreGameNewSprite").GetComponent<UISprite>().enabled);
		World.NoErrors();
	}
}
