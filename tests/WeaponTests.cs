/*
 * Each test starts a quick-play match and then repositions cars directly, through Park and Reset,
 * so weapons and pickups hit predictable targets. It checks health, prop counts, deaths and
 * respawns through the live car objects and UI sprites. The last test cycles through every prop
 * type from Shield to TimeStop. It then stacks two time stops on a rival.
 */
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Park stops a red car and puts it at x 0 and height 0.1, facing -z (180° yaw), toward a
	/// player who faces +z.
	/// </summary>
	static CarBase Park(int red, float z)
	{
		CarBase rival = Singleton<CarManager>.Instance.redTeamC[red];
		rival.StopCar();
		rival.Reset(new Vector3(0, 0.1f, z), new Vector3(0, 180, 0));
		return rival;
	}

	[Fact]
	public void APlayersMissileHurtsAKilledCarRespawnsAndAShieldBlocksIt()
	{
		MatchTests.QuickPlay();
		CarBase player = Singleton<CarManager>.Instance.playerController;
		player.StopCar();
		// The player starts at z -25 facing +z, so a rival parked at z -10 is 15 units straight
		// ahead.
		player.Reset(new Vector3(0, 0.1f, -25), Vector3.zero);
		Assert.Equal(PropType.Missile, player.carProps.currentProp);
		// The match starts the player with three missiles.
		Assert.Equal(3, player.carProps.numberOfProp);

		CarBase rival = Park(0, -10);
		float full = rival.carHealth.blood;
		World.Run("press propBt\nwait 0.5\nrelease propBt\nwait 0.5");
		Assert.Equal(2, player.carProps.numberOfProp);
		// A single missile takes between 1000 and 1100 health, so this range allows for some
		// spread in its damage.
		Assert.InRange(rival.carHealth.blood, full - 1100, full - 1000);

		// Parking again resets the rival's position; at 500 health the next missile kills it.
		Park(0, -10).carHealth.blood = 500;
		World.Run("tap propBt\nwait 0.5");
		Assert.True(rival.isDead);
		Assert.Same(player, Singleton<EventManager>.Instance.eventData.dieData.hitCar);
		Assert.Equal(1, player.carData.crash);
		Assert.Equal("KILL01", GameHost.Program.Find("uiStateSprite2").GetComponent<UISprite>().spriteName);
		// The killed car respawns within 11 seconds at full health.
		Assert.True(MatchTests.Until(() => !rival.isDead, 11));
		Assert.Equal(rival.carHealth.fullBlood, rival.carHealth.blood);

		CarBase shielded = Park(1, -10);
		shielded.carProps.UseShield();
		float before = shielded.carHealth.blood;
		World.Run("tap propBt\nwait 0.5");
		// With the shield up, the third missile does no damage and leaves the player with no
		// missiles.
		Assert.Equal(before, shielded.carHealth.blood);
		Assert.Equal(0, player.carProps.numberOfProp);

		// With a living car by every red respawn slot, a red car still gets one.
		PitchInfo pitch = Singleton<PitchManager>.Instance.pitchInfo;
		int slot = 0;
		foreach (CarBase car in System.Linq.Enumerable.Concat(Singleton<CarManager>.Instance.redTeamC, Singleton<CarManager>.Instance.blueTeamC))
			if (!car.isDead && slot < pitch.redRespawnPos.Length)
				car.mTransform.position = pitch.redRespawnPos[slot++].position;
		// GetRandomPos runs on a worker task, and Wait returns false if it has not finished within
		// 5000 ms.
		Assert.True(Task.Run(() => pitch.GetRandomPos(TeamColor.Red)).Wait(5000));
		World.NoErrors();
	}

	[Fact]
	public void PickUpsGiveWeaponsAndBoostAndComeBackTheAIFiresAtARivalInFrontAndThePlayerRevives()
	{
		MatchTests.QuickPlay();
		CarBase player = Singleton<CarManager>.Instance.playerController;
		PitchInfo pitch = Singleton<PitchManager>.Instance.pitchInfo;
		player.StopCar();
		// The player is reset one unit below the first pickup point, which is enough to collect it
		// within 0.1 s.
		player.Reset(pitch.propPos[0].position + Vector3.down, Vector3.zero);
		World.Run("wait 0.1");
		Assert.False(player.carProps.isUsingDefault);
		Assert.Equal(Singleton<PropsSystem>.Instance.GetSpriteName(player.carProps.currentProp), GameHost.Program.Find("propIcon").GetComponent<UISprite>().spriteName);
		GameObject trigger = pitch.propPos[0].GetComponentInChildren<PropPos>().trigger;
		// The pickup's trigger is hidden once taken; a few lines on, it comes back within six
		// seconds.
		Assert.False(trigger.activeSelf);

		float fuel = player.boostNum;
		player.Reset(pitch.bigSpeedSphere[0].position + Vector3.down, Vector3.zero);
		World.Run("wait 0.1");
		// The boost sphere adds 200 fuel, capped at maxFuel; for example, 900 fuel with a 1000
		// maximum becomes 1000.
		Assert.Equal(Mathf.Min(fuel + 200, player.carSetup.maxFuel), player.boostNum);
		Assert.True(MatchTests.Until(() => trigger.activeSelf, 6));

		CarBase rival = System.Array.Find(Singleton<CarManager>.Instance.redTeamC, car => !car.isDead);
		// The rival is placed 12 units ahead, facing the player, and given missiles; its count
		// dropping below 3 shows the AI fired.
		rival.Reset(player.mTransform.position + new Vector3(0, 0, 12), new Vector3(0, 180, 0));
		rival.carProps.OnGetProp(PropType.Missile);
		Assert.True(MatchTests.Until(() => rival.carProps.numberOfProp < 3, 3));

		// The lethal damage is credited to the rival; the death overlay appears and then goes away
		// again on revival.
		player.carHealth.OnDamage(100000, rival);
		Assert.True(player.isDead);
		Assert.True(GameHost.Program.Find("dieGo") != null);
		Assert.True(MatchTests.Until(() => !player.isDead, 11));
		Assert.Null(GameHost.Program.Find("dieGo"));
		World.NoErrors();
	}

	[Fact]
	public void EachWeaponFiresAndEndsWithoutFault()
	{
		MatchTests.QuickPlay();
		CarBase player = Singleton<CarManager>.Instance.playerController;
		// The loop covers every prop type from Shield through TimeStop, inclusive.
		for (PropType type = PropType.Shield; type <= PropType.TimeStop; type++)
		{
			// Before each prop, a rival is parked 10 units ahead of the player.
			Park(0, player.mTransform.position.z + 10);
			player.carProps.OnGetProp(type);
			// The press-and-release makes the first use; up to three more taps use up what remains
			// until the default prop returns.
			World.Run("press propBt\nrelease propBt");
			for (int shots = 0; shots < 3 && !player.carProps.isUsingDefault; shots++)
				World.Run("tap propBt\nwait 0.3");
			Assert.True(player.carProps.isUsingDefault);
		}
		// Seven seconds lets the timed effects of shield, door and spike lapse.
		World.Run("wait 7");
		Assert.False(player.carProps.isShield || player.carProps.isSolidDoor || player.carProps.isUsingSpike);

		// A second time stop before the first ends keeps the rival stopped for its whole length.
		CarBase rival = System.Array.Find(Singleton<CarManager>.Instance.redTeamC, car => !car.isDead);
		player.carProps.OnGetProp(PropType.TimeStop);
		World.Run("tap propBt\nwait 3");
		Assert.True(rival.carProps.isTimeStoping);
		player.carProps.OnGetProp(PropType.TimeStop);
		World.Run("tap propBt\nwait 3");
		Assert.True(rival.carProps.isTimeStoping);
		World.NoErrors();
	}
}
