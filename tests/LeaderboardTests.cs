/*
 * Checks how the game reports to the games service. The first test lets a game end from score 250
 * and records each "[games]" line together with the frame it appeared in. It expects the score
 * first, then four full achievements and a partial fifth, with each line on a later frame than the
 * one before. The other tests open the leaderboard and achievement screens from the menu buttons,
 * including after an offline start.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using Xunit;

public class LeaderboardTests
{
	[Fact]
	public void AGameOverReportsTheBestScoreAndAchievementsOneAtATime()
	{
		using var p = new Play();
		p.ToFirstGame();
		// Setting the score just before play; it may still grow before the crash, hence the 2\d\d
		// match below.
		p.Game.score = 250;
		p.Printed();
		var sent = new List<(int frame, string line)>();
		// Stops after six lines or 8000 frames, whichever comes first.
		for (int frame = 0; frame < 8000 && sent.Count < 6; frame++)
		{
			p.Do("wait 1");
			sent.AddRange(p.Printed().Where(l => l.StartsWith("[games]")).Select(l => (frame, l)));
		}
		Assert.Matches(@"^\[games\] score 2\d\d reported to " + GameCenterScript.LEAD_ZIGGYMAINLEADERBOARD + "$", sent[0].line);
		string[] achievements = { GameCenterScript.ACH_ZIGGYACHIEVEMENT1, GameCenterScript.ACH_ZIGGYACHIEVEMENT2,
			GameCenterScript.ACH_ZIGGYACHIEVEMENT3, GameCenterScript.ACH_ZIGGYACHIEVEMENT4 };
		for (int i = 0; i < 4; i++) Assert.Equal($"[games] achievement {achievements[i]} progress 100", sent[i + 1].line);
		Assert.StartsWith($"[games] achievement {GameCenterScript.ACH_ZIGGYACHIEVEMENT5} progress 0.1", sent[5].line);
		// Frames strictly increase, so at most one report goes out per frame.
		for (int i = 1; i < sent.Count; i++) Assert.True(sent[i].frame > sent[i - 1].frame);
	}

	[Fact]
	public void TheMenuButtonsShowTheBoardsAndAchievements()
	{
		using var p = new Play();
		p.ToFirstGame().UntilGameOver().Do("wait 60").Tap("Menu");
		p.Printed();
		p.Tap("imageGameCenter", 5);
		var printed = p.Printed();
		Assert.Contains("[games] leaderboards:", printed);
		Assert.Contains(printed, l => l.StartsWith("[games]   " + GameCenterScript.LEAD_ZIGGYMAINLEADERBOARD + " best "));
		p.Tap("imageGameAchievements", 5);
		Assert.Contains(p.Printed(), l => l.StartsWith($"[games]   {GameCenterScript.ACH_ZIGGYACHIEVEMENT5} 0.1"));
	}

	[Fact]
	public void StartedOfflineTheButtonsOpenNothingUntilATapSignsInAgain()
	{
		using var p = new Play(online: false);
		p.Do("wait 90");
		Assert.Contains("[games] sign-in failed: offline", p.Printed());
		// While sign-in has failed, the button opens nothing.
		p.Tap("imageGameCenter", 30);
		Assert.DoesNotContain("[games] leaderboards:", p.Printed());
		// Once online again, the first tap only signs in; the leaderboard opens on the next tap.
		p.Do("online", "wait 90").Tap("No", 90).Tap("imageGameCenter", 30);
		var printed = p.Printed();
		Assert.Contains("[games] signed in", printed);
		Assert.DoesNotContain("[games] leaderboards:", printed);
		p.Tap("imageGameCenter", 5);
		Assert.Contains("[games] leaderboards:", p.Printed());
	}
}
