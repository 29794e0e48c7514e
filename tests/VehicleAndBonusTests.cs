/*
 * VehicleTests swipes through the vehicle lineup and buys and selects a vehicle; both the purchase
 * and the selection survive a restart. BonusModeTests checks how bonus modes unlock, by coins or
 * by play count, and how each mode plays. InBonus buys coins, unlocks and starts the requested
 * mode. The per-mode tests then drive frames and check the lighting, collision tags and game state
 * that mode depends on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTests
{
	static void Swipe(Play p, bool toNext, int times = 1)
	{
		// A swipe from x 200 to 400 moves to the next vehicle, the reverse to the previous one.
		for (int i = 0; i < times; i++) p.Do(toNext ? "swipe 200 500 400 500" : "swipe 400 500 200 500", "wait 2");
		p.Do("wait 30");
	}

	[Fact]
	public void TheLineupSwipesBetweenItsEndsAndAPurchasedVehicleIsDrivenForGood()
	{
		using var p = new Play();
		p.ToMenu().Tap("imagePurchase");
		Assert.Equal(29, p.Game.selectList.Count);
		// Swiping back at the first vehicle, and swiping vertically, both leave vehicle 0
		// selected.
		Swipe(p, toNext: false);
		p.Do("swipe 384 400 384 700", "wait 30");
		Assert.Equal(0, p.Game.selectedVehicle);
		// Thirty swipes forward stop at 28, the last of the 29 vehicles; 27 back then reach
		// vehicle 1.
		Swipe(p, toNext: true, times: 30);
		Assert.Equal(28, p.Game.selectedVehicle);
		Swipe(p, toNext: false, times: 27);
		Assert.Equal(1, p.Game.selectedVehicle);
		// Without coins the purchase sends the player to Earn and restores the selection to
		// vehicle 0.
		p.Tap("Purchase (50) Coins");
		Assert.Equal(GAMEMODE.EARN, p.Game.gameStatus);
		Assert.Equal(0, p.Game.selectedVehicle);
		// 100 coins bought at height 560, less the 50-coin price, leave 50.
		p.Tap("Menu").BuyCoins(560).Tap("imagePurchase");
		Swipe(p, toNext: true);
		p.Tap("Purchase (50) Coins");
		Assert.Equal(GAMEMODE.MAIN_MENU, p.Game.gameStatus);
		Assert.Equal(50, p.Game.coins);
		Assert.Equal("0,1", PlayerPrefs.GetString("purchasedV"));
		p.Tap("Tap Here").Tap("OK", 5);
		Assert.Equal("vehicle_Model_carBlue(Clone)", p.Game.player_modelObj.model.name);

		p.Start();
		// The selection is restored as soon as the session starts, before the menu shows.
		Assert.Equal(1, p.Game.selectedVehicle);
		p.Do("wait 90").Tap("imagePurchase");
		Swipe(p, toNext: false);
		p.Tap("Select");
		Assert.Equal(0, p.Game.selectedVehicle);
		Assert.Equal("vehicle_Model_carRed(Clone)", p.Game.player_modelObj.model.name);
		Assert.Equal(0, PlayerPrefs.GetInt("selectedVehicle", -1));
	}
}

public class BonusModeTests
{
	/// <summary>Buys 1500 coins, then unlocks the bonus mode and starts it past its first-play help.</summary>
	static Play InBonus(int mode)
	{
		var p = new Play();
		// Layout height 800 buys the largest pack.
		p.ToMenu().BuyCoins(800).Tap("imageBonusGame" + mode).Tap("Purchase").Tap("OK", 5);
		Assert.Equal((GAMETYPE)mode, p.Game.gameType);
		Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
		return p;
	}

	[Fact]
	public void ALockedModeOffersItselfAndOnceBoughtStartsAtOnce()
	{
		using var p = new Play();
		p.ToMenu().Tap("imageBonusGame2");
		Assert.True(p.Shows("Carnage\\nUnlocks in 2000 plays\\n\\nPurchase now for 200 Coins"));
		p.Tap("Cancel", 90);
		Assert.Equal(-1, p.Game.messOn);
		p.Tap("imageBonusGame2").Tap("Purchase", 90);
		Assert.Equal(GAMEMODE.EARN, p.Game.gameStatus);
		// Height 640 buys exactly the 200 coins this mode costs, leaving 0.
		p.Tap("Menu").BuyCoins(640).Tap("imageBonusGame2").Tap("Purchase");
		Assert.Equal(0, p.Game.coins);
		Assert.True(p.Shows("Carnage!\\nHit every car.\\nLet one pass and\\nthe game is over."));

		p.Start();
		p.Do("wait 90").Tap("imageBonusGame2", 5);
		Assert.Equal(GAMETYPE.BONUS2, p.Game.gameType);
		Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
	}

	[Fact]
	public void AModeUnlocksOnceTimesPlayedReachesItsMark()
	{
		using var p = new Play();
		// Written before Start so the new session reads it; one more game takes the count to 1000,
		// which here unlocks Bonus1 without coins.
		PlayerPrefs.SetInt("timesPlayed", 999);
		PlayerPrefs.Save();
		p.Start();
		p.ToFirstGame().UntilGameOver().Tap("Menu").Tap("imageBonusGame1").Tap("OK", 5);
		Assert.Equal(GAMETYPE.BONUS1, p.Game.gameType);
		Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
	}

	[Fact]
	public void NightRiderIsDarkItsHeadlightsFollowTheCarAndACrashEndsIt()
	{
		using var p = InBonus(1);
		Assert.Equal(Color.blue, RenderSettings.ambientLight);
		Assert.True(p.Game.carHeadlights.activeSelf);
		Assert.False(p.Game.mainLight.activeSelf);
		p.Do("tap 384 600", "wait 40");
		Vector3 car = p.Game.player_modelObj.model.transform.localPosition, lights = p.Game.carHeadlights.transform.localPosition;
		Assert.True(car.x < 0);
		Assert.Equal(car.x, lights.x, 3);
		// The headlights keep the car's x and sit 6.25 units lower in z than the car.
		Assert.Equal(car.z - 6.25f, lights.z, 3);
		p.UntilGameOver();
		Assert.Contains("[audio] audioCrash", p.Printed());
	}

	[Fact]
	public void CarnageGoesOnWhileEveryCarIsHitAndEndsWhenOnePassesUntouched()
	{
		using var p = InBonus(2);
		// Steers into traffic until some car carries the PLAYERHIT tag, and asserts that every hit
		// keeps the game running.
		for (int i = 0; i < 8000 && !p.Game.obstacleList.Any(o => o && o.tag == "PLAYERHIT"); i++)
		{
			p.Steer(intoTraffic: true);
			Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
		}
		p.Do("wait 60");
		Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
		for (int i = 0; i < 8000 && p.Game.gameStatus == GAMEMODE.PLAYING_GAME; i++) p.Do("wait 1");
		Assert.Equal(GAMEMODE.FINISHED_GAME, p.Game.gameStatus);
		// The run ends with a car that was never hit past z -2.
		Assert.Contains(p.Game.obstacleList, o => o && o.tag != "PLAYERHIT" && o.transform.localPosition.z > -2);
	}

	[Fact]
	public void ZombiesWalkAHitOneScoresAndAKillerEndsTheRun()
	{
		using var p = InBonus(3);
		int scored = 0;
		for (int i = 0; i < 8000 && p.Game.gameStatus == GAMEMODE.PLAYING_GAME; i++)
		{
			// Every zombie on the road must be walking in every frame.
			Assert.All(p.Game.obstacleList.Where(o => o), z => Assert.True(z.GetComponent<Animator>().GetBool("doWalk")));
			int before = p.Game.score;
			p.Do("wait 1");
			if (p.Game.score > before) scored++;
		}
		Assert.True(scored > 0);
		Assert.Equal(GAMEMODE.FINISHED_GAME, p.Game.gameStatus);
		// The run ends on a killer zombie whose CollisionScript recorded a hit.
		Assert.Contains(p.Game.obstacleList, o => o && o.tag == "KILLERZOMBIE" && o.GetComponent<CollisionScript>().playerHit);
	}
}
