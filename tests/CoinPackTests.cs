/*
 * Checks buying coin packs from the Earn screen. Prices are written to store.txt in the session's
 * data folder before reaching Earn, and each pack row shows its price. A purchase stays unpaid
 * unless GoogleIAB.testPurchasesPay is set. An unpaid one ends in "Purchase unsuccessful" with no
 * coins. A paid one adds the pack's coins, which a restart on the same data folder keeps.
 */
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

public class CoinPackTests
{
	static Play OnEarnWithPrices()
	{
		var p = new Play();
		File.WriteAllText(Path.Combine(p.Data, "store.txt"), "coins100=0.99 EUR\ncoins200=1.79 EUR\ncoins400=3.49 EUR\ncoins1500=9.99 EUR\n");
		p.ToMenu().Tap("imageEarn");
		return p;
	}

	[Fact]
	public void PricesShowAndAnUnpaidPurchaseFails()
	{
		using var p = OnEarnWithPrices();
		Assert.True(p.Shows("0.99 EUR") && p.Shows("1.79 EUR") && p.Shows("3.49 EUR") && p.Shows("9.99 EUR"));
		// Layout height 560 is the first pack row; the paid test below shows it adds 100 coins.
		p.Do("tap 640 560", "wait 2");
		Assert.True(p.Shows("Please wait..."));
		p.Do("wait 30");
		Assert.True(p.Shows("Purchase unsuccessful"));
		p.Tap("OK");
		Assert.Equal(0, p.Game.coins);
	}

	[Fact]
	public void APaidPackAddsItsCoinsForGood()
	{
		using var p = OnEarnWithPrices();
		// A Facebook login from Earn signs in a second time.
		File.WriteAllText(Path.Combine(p.Data, "facebook.txt"), "first_name=Ann\n");
		p.Do("tap 640 320", "wait 150").Tap("Cancel");
		// The flag is static, so it holds for every purchase until something sets it back.
		GoogleIAB.testPurchasesPay = true;
		p.Do("tap 640 560", "wait 30");
		Assert.True(p.Shows("Purchase successful"));
		p.Tap("OK", 90);
		Assert.Equal(100, p.Game.coins);
		Assert.True(p.Shows("100"));
		// Start builds a new Session over the same Data folder, so the 100 coins must come back
		// from storage rather than from memory.
		p.Start();
		Assert.Equal(100, p.Game.coins);
	}
}
