/*
 * Covers the menu switches: sound, music, language and the no-ads purchase. Each test flips a
 * switch and plays through the screens it affects. It then checks the printed audio or ads lines,
 * and restarts on the same data folder to confirm the setting was kept.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SwitchTests
{
	[Fact]
	public void SoundOffSilencesEveryEffectAndIsKeptAfterARestart()
	{
		using var p = new Play();
		p.ToMenu().Tap("imageSound");
		Assert.True(p.Shows("imageNoSound"));
		p.Printed();
		// A full round of menu tap, help, lane change, crash and retry plays every effect listed
		// below, so none may be printed.
		p.Tap("Tap Here").Tap("OK", 5).Do("tap 384 600", "wait 30").UntilGameOver().Tap("Retry", 5);
		var effects = new[] { "audioButtonPositive", "audioLevelSelect", "audioCrash", "audioSkid", "audioPickedUpBonus" };
		Assert.DoesNotContain(p.Printed(), l => effects.Any(e => l == "[audio] " + e));

		p.Start();
		p.Do("wait 90");
		Assert.True(p.Shows("imageNoSound"));
		p.Tap("imageNoSound");
		Assert.True(p.Shows("imageSound"));
		p.Tap("Tap Here", 5);
		// With sound back on, Tap Here plays its effect again.
		Assert.Contains("[audio] audioLevelSelect", p.Printed());
	}

	[Fact]
	public void MusicOffMutesTheMusicUntilItIsOnAgainAndIsKeptAfterARestart()
	{
		using var p = new Play();
		p.ToMenu().Tap("imageMusic");
		Assert.True(p.Shows("imageNoMusic"));
		GameObject menuMusic = p.Game.gameMusicScript.musicMenu;
		// Music off mutes the source rather than stopping it; switching back on leaves it playing.
		Assert.True(menuMusic.audio.mute);
		p.Tap("imageNoMusic");
		Assert.False(menuMusic.audio.mute);
		Assert.True(menuMusic.audio.isPlaying);
		p.Tap("imageMusic");

		p.Start();
		p.Do("wait 90");
		Assert.True(p.Shows("imageNoMusic"));
		// After a restart with music off, neither the menu nor the game starts any music.
		Assert.DoesNotContain(p.Printed(), l => l.StartsWith("[audio] music"));
		p.Tap("Tap Here", 5);
		Assert.DoesNotContain(p.Printed(), l => l.StartsWith("[audio] music"));
	}

	[Fact]
	public void AboutsLanguageScreenSwitchesEveryTextToJapaneseAndBack()
	{
		using var p = new Play();
		p.ToMenu().Tap("imageAbout");
		Assert.True(p.Shows("imageSB") && p.Shows("Menu"));
		p.Tap("Language", 5);
		Assert.False(p.Shows("Menu"));
		p.Tap("日本語", 5);
		Assert.False(p.Game.smartLanguages.showLanguageScreen);
		p.Tap("メニュー").Tap("ここをタップ");
		// Japanese text uses a font size of 40, where English uses 50.
		Assert.Equal(40, p.Game.styleButton.fontSize);
		Assert.True(p.Shows("タップで車線変更。\\n車をよけて\\nコインを集めよう。"));
		p.Tap("OK", 5).UntilGameOver();
		Assert.True(p.Shows("リトライ") && p.Shows("ベストスコア: "));
		p.Tap("メニュー").Tap("imageAbout").Tap("言語", 5).Tap("English", 5).Tap("Menu");
		Assert.True(p.Shows("Tap Here"));
		Assert.Equal(50, p.Game.styleButton.fontSize);
	}

	[Fact]
	public void NoAdsCostsFiftyCoinsAndStopsTheInterstitialForGood()
	{
		using var p = new Play();
		p.ToMenu().Tap("imageNoAds");
		Assert.True(p.Shows("Remove ads\\nfor 50 coins?"));
		p.Tap("Cancel", 90);
		Assert.Equal(-1, p.Game.messOn);
		// With no coins, Purchase sends the player to Earn.
		p.Tap("imageNoAds").Tap("Purchase", 90);
		Assert.Equal(GAMEMODE.EARN, p.Game.gameStatus);
		// BuyCoins at layout height 560 adds 100 coins, and the 50-coin price leaves 50.
		p.Tap("Menu").BuyCoins(560).Tap("imageNoAds").Tap("Purchase");
		Assert.Equal(50, p.Game.coins);
		Assert.True(p.Shows("imageNoNoAds"));
		p.Tap("Tap Here").Tap("OK", 5).UntilGameOver();
		p.Printed();
		p.Tap("Retry", 5);
		Assert.DoesNotContain("[ads] interstitial shown", p.Printed());

		p.Start();
		p.Do("wait 90");
		// The no-ads state survives a restart.
		Assert.True(p.Shows("imageNoNoAds"));
	}
}
