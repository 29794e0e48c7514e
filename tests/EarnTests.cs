/*
 * Exercises each way of earning coins from the Earn screen, plus the share and retry buttons on
 * the game over panel. OnEarn optionally writes a Facebook profile into the data folder before the
 * menu is reached, then asserts the game is in EARN mode. Most tests tap a row by its layout
 * coordinates, wait, and then check three things: the coin count in memory, the text on screen and
 * the lines printed by the services.
 */
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class EarnTests
{
	/// <summary>
	/// Layout coordinates of the three earning rows; they are fixed screen points, not looked up by
	/// label.
	/// </summary>
	const string VideoEarn = "tap 640 240", ReferEarn = "tap 640 320", ShareEarn = "tap 640 400";

	static Play OnEarn(string facebookPerson = null)
	{
		var p = new Play();
		// The profile must exist before any Facebook login, since the login reads it from
		// facebook.txt.
		if (facebookPerson != null) File.WriteAllText(Path.Combine(p.Data, "facebook.txt"), facebookPerson);
		p.ToMenu().Tap("imageEarn");
		Assert.Equal(GAMEMODE.EARN, p.Game.gameStatus);
		return p;
	}

	[Fact]
	public void VideoAndShareEarnCoinsButAFailedShareNone()
	{
		using var p = OnEarn();
		Assert.True(p.Shows("Earn Coins") && p.Shows("Next in 10") && p.Shows("imageFacebook"));
		// A video watched to the end pays 5 coins.
		p.Do(VideoEarn, "wait 10");
		Assert.Contains("[ads] rewarded video watched to the end", p.Printed());
		Assert.Equal(5, p.Game.coins);
		Assert.True(p.Shows("5"));

		p.Do(ShareEarn, "wait 30");
		Assert.True(p.Shows("You earned a coin"));
		p.Tap("OK", 5);
		Assert.Equal(6, p.Game.coins);

		// "offline" cuts the connection before the share completes, so the share fails and the
		// count stays at 6.
		p.Do(ShareEarn, "offline", "wait 30");
		Assert.True(p.Shows("Share failed"));
		p.Tap("OK", 5);
		Assert.Equal(6, p.Game.coins);
		// The in-memory count has to be saved as well; -1 is the default and would mean nothing
		// was stored.
		Assert.Equal(6, PlayerPrefs.GetInt("coins", -1));
	}

	[Fact]
	public void AVideoClosedEarlyPaysNothing()
	{
		using var p = OnEarn();
		// A static switch that makes the ad end early.
		Chartboost.closeVideoEarly = true;
		p.Do(VideoEarn, "wait 10");
		Assert.Contains("[ads] rewarded video closed early", p.Printed());
		// messOn -1 is the value these tests expect when no message panel is left open.
		Assert.Equal(-1, p.Game.messOn);
		Assert.Equal(0, p.Game.coins);
	}

	[Fact]
	public void ReferringFriendsLogsInToFacebookThenPaysACoinEach()
	{
		using var p = OnEarn("first_name=Ann\nlast_name=Lee\nfriends=Bob, Cy\n");
		// The first Refer tap only logs in and leaves "Please wait..." up, which Cancel closes;
		// the second tap sends the invitations.
		p.Do(ReferEarn, "wait 150");
		Assert.True(p.Shows("Please wait..."));
		Assert.Contains("[facebook] logged in as Ann Lee", p.Printed());
		p.Tap("Cancel");
		p.Do(ReferEarn, "wait 30");
		Assert.Contains("[facebook] invitation \"Come and play with me\" sent to Bob, Cy", p.Printed());
		// Each invited friend pays one coin, so two friends give 2.
		Assert.True(p.Shows("You earned 2 Coins"));
		p.Tap("OK");
		Assert.Equal(2, p.Game.coins);
		p.Tap("Menu");
		Assert.Equal(GAMEMODE.MAIN_MENU, p.Game.gameStatus);
	}

	[Fact]
	public void ReferringWithNoFriendsPaysNothing()
	{
		using var p = OnEarn("first_name=Ann\nlast_name=Lee\n");
		p.Do(ReferEarn, "wait 150").Tap("Cancel").Do(ReferEarn, "wait 30");
		Assert.True(p.Shows("No friends invited"));
		p.Tap("OK");
		Assert.Equal(0, p.Game.coins);
	}

	[Fact]
	public void LosingTheConnectionOnEarnReturnsToAMenuWhoseEarnIsGrey()
	{
		using var p = OnEarn();
		// After 60 offline frames the game leaves Earn on its own.
		p.Do("offline", "wait 60");
		Assert.Equal(GAMEMODE.MAIN_MENU, p.Game.gameStatus);
		// Earn is now drawn as a plain texture rather than a button, and the tap below leaves the
		// mode at MAIN_MENU.
		Assert.Contains(p.Screen(), l => l.StartsWith("texture \"imageEarn\""));
		p.Do("tap 430 840", "wait 30");
		Assert.Equal(GAMEMODE.MAIN_MENU, p.Game.gameStatus);
	}

	[Fact]
	public void SharingTheGameOverPostsTheScoreWithoutThePanelAndPaysACoin()
	{
		using var p = new Play();
		p.ToFirstGame().UntilGameOver();
		// Discards earlier output so the later Printed calls hold only lines from the share
		// onward.
		p.Printed();
		p.Tap("Share", 3);
		Assert.False(p.Shows("imageGameOver") || p.Shows("Retry"));
		p.Do("wait 60");
		string share = p.Printed().Single(l => l.StartsWith("[share]"));
		// The posted text carries the player name, a score and a 768x1024 capture.
		Assert.Matches(@"^\[share\] posted: ""Phone scored \d+ on the road!.*\(picture 768x1024\)$", share);
		Assert.True(p.Shows("You earned a coin"));
		p.Tap("OK");
		Assert.Equal(1, p.Game.coins);
		Assert.Contains("[kii] event pressedShare buttonShare=1 userName=Phone", p.Printed());
	}

	[Fact]
	public void RetryShowsAnInterstitial()
	{
		using var p = new Play();
		p.ToFirstGame().UntilGameOver();
		p.Printed();
		p.Tap("Retry", 5);
		Assert.Contains("[ads] interstitial shown", p.Printed());
	}
}
