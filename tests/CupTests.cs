/*
 * Drives the championship cup through the scripted UI. WinACupMatch plays one cup match from the
 * cup window to a blue win and back. The test chains two such wins, then feeds the rest of the
 * bracket straight into ChampionShipWin.FinishedMatch before checking the payout and the reset.
 */
using UnityEngine;
using Xunit;

public class CupTests
{
	/// <summary>
	/// Expects to start on the cup window: nextBt must open the info window, play must begin in
	/// Champion mode, and EndAfterAGoal(true) makes the blue side win.
	/// </summary>
	static void WinACupMatch()
	{
		World.Run("tap nextBt\nwait 0.2");
		Assert.Equal(WindowName.ChampionShipInfoWin, World.Front);
		World.Run("tap startBt");
		Assert.True(MatchTests.Until(() => GameManager.instance != null && GameManager.instance.gameState == GameState.Playing, 12));
		Assert.Equal(GameMode.Champion, GlobalData.gameMode);
		MatchTests.EndAfterAGoal(true);
		World.Run("tap nextBt\nwait 0.5");
		Assert.Equal(WindowName.ChampionShipWin, World.Front);
	}

	[Fact]
	public void TwoWinsTakeThePlayerToTheSemiFinalAndWinningTheFinalPaysOnce()
	{
		World.SavedPlayer();
		World.Start();
		World.Run("tap league\nwait 0.2\ntap menuButton0\nwait 0.2");
		Assert.Equal(WindowName.ChampionShipWin, World.Front);
		PlayerData p = World.Player;
		Assert.Equal(0, p.cup1State);
		Assert.Equal(-1, p.normalMatchCup[0].teamIdx1);
		Assert.InRange(p.normalMatchCup[0].teamIdx2, 0, 9);

		WinACupMatch();
		Assert.Equal(1, World.Player.cup1State);
		WinACupMatch();
		p = World.Player;
		// One win gives cup1State 1 and two give 3, and the slot at index 4 then holds the next
		// pairing with -1 on the player's side.
		Assert.Equal(3, p.cup1State);
		Assert.Equal(-1, p.normalMatchCup[4].teamIdx1);
		Assert.InRange(p.normalMatchCup[4].teamIdx2, 0, 9);

		// Four results passed in directly take cup1State from 3 to 9 without playing the matches.
		for (int i = 0; i < 4; i++)
			ChampionShipWin.FinishedMatch(true);
		Assert.Equal(9, p.cup1State);
		int coin = p.coin;
		// Reopening the cup after the final pays the 2000 reward; the second reopen below leaves
		// the coins unchanged, so it is paid once.
		World.Run("tap backBt\nwait 0.2\ntap menuButton0\nwait 0.2");
		Assert.Equal(coin + 2000, World.Player.coin);
		Assert.Equal(1, World.Player.cup1);
		Assert.Contains("No. 1", World.Run("show"));
		Assert.True(GameHost.Program.Find("lineSprites1").GetComponent<UISprite>().enabled);
		Assert.Null(GameHost.Program.Find("nextBt"));
		World.Run("tap backBt\nwait 0.2\ntap menuButton0\nwait 0.2");
		Assert.Equal(coin + 2000, World.Player.coin);

		World.Run("tap resetBt\ntap yesBt");
		Assert.Equal(0, World.Player.cup1State);
		Assert.False(World.Player.hasGetReward1);
		World.NoErrors();
	}
}
