/*
 * Plays a normal game end to end through Play. The steps are the Facebook prompt, menu, help, lane
 * changes, crash, game over, retry and return to the menu. Across restarts it checks that the play
 * count persists and that help is skipped for a returning player. ScoreRuleTests covers the best
 * score and the coin paid every tenth play. Both classes read values off the drawn screen, where a
 * label's value is on the next drawn line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NormalGameTests
{
	/// <summary>
	/// The "world" command prints one line per object; the car's line has its x as the third
	/// space-separated field.
	/// </summary>
	static float CarX(Play p)
	{
		p.Printed();
		// Clears earlier output first, so Single sees only this dump's car line.
		p.Do("world");
		string car = p.Printed().Single(l => l.StartsWith("car "));
		return float.Parse(car.Split(' ')[2]);
	}

	[Fact]
	public void NormalGameFromStartToGameOverAndBackToTheMenu()
	{
		using var p = new Play();
		p.Do("wait 90");
		Assert.True(p.Shows("Link with Facebook?"));
		Assert.Contains("[audio] musicMenu", p.Printed());
		p.Tap("No", 90);
		Assert.True(p.Shows("Best Score: ") && p.Shows("Times Played: ") && p.Shows("imageLogo") && p.Shows("imageBonusGame1"));
		p.Tap("Tap Here");
		Assert.True(p.Shows("Tap to change lanes.\\nAvoid the traffic\\nand pick up the coins."));
		p.Tap("OK", 30);
		// The car starts in the left lane, compared to one decimal place.
		Assert.Equal(GameLogic.LEFT_POS_X, CarX(p), 1);
		// Each tap at 384,600 swaps lanes: the first takes x below zero, the second above.
		p.Do("tap 384 600", "wait 30");
		Assert.True(CarX(p) < 0);
		p.Do("tap 384 600", "wait 30");
		Assert.True(CarX(p) > 0);
		// Lamp posts and people line the right pavement too.
		Assert.Contains(p.Game.pavementList, o => o && o.name == "prop_Model_lamp(Clone)" && o.transform.position.x < 0 && o.transform.position.z < -20);
		Assert.Contains(p.Game.pavementList, o => o && o.name.StartsWith("people_") && o.transform.position.x < 0 && o.transform.position.z < -20);
		p.Printed();
		// The world stops moving in the frame of the crash.
		float[] Zs() => p.Game.obstacleList.Where(o => o).Select(o => o.transform.position.z).ToArray();
		float[] zs;
		// zs is sampled before each frame, so when the loop ends it holds positions from before
		// the crash frame; equal positions afterwards show nothing moved in that frame.
		do { zs = Zs(); p.Do("wait 1"); } while (p.Game.gameStatus == GAMEMODE.PLAYING_GAME);
		Assert.Equal(zs, Zs());
		p.UntilGameOver();
		Assert.Contains("[audio] audioCrash", p.Printed());
		Assert.True(p.Shows("Score: ") && p.Shows("Best Score: ") && p.Shows("imageGameOver"));

		p.Tap("Retry", 30);
		Assert.False(p.Shows("Retry"));
		Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
		p.UntilGameOver().Tap("Menu", 60);
		Assert.Equal(GAMEMODE.MAIN_MENU, p.Game.gameStatus);
		string[] menu = p.Screen().ToArray();
		// The value for "Times Played: " is drawn on the line after its label, so two games show
		// "2".
		int times = System.Array.FindIndex(menu, l => l.Contains("\"Times Played: \""));
		Assert.Contains("\"2\"", menu[times + 1]);

		// After a restart the count is still 2, and Tap Here goes straight into play with no help
		// message (messOn -1).
		p.Start();
		p.Do("wait 90");
		menu = p.Screen().ToArray();
		times = System.Array.FindIndex(menu, l => l.Contains("\"Times Played: \""));
		Assert.Contains("\"2\"", menu[times + 1]);
		p.Tap("Tap Here", 5);
		Assert.Equal(GAMEMODE.PLAYING_GAME, p.Game.gameStatus);
		Assert.Equal(-1, p.Game.messOn);
	}
}

public class ScoreRuleTests
{
	/// <summary>
	/// Finds the drawn label and returns the first quoted string on the line after it.
	/// </summary>
	static string ValueAfter(Play p, string label)
	{
		var screen = p.Screen();
		return screen[screen.FindIndex(l => l.Contains($"\"{label}\"")) + 1].Split('"')[1];
	}

	[Fact]
	public void BestScoreIsKeptOnlyWhenBeaten()
	{
		using var p = new Play();
		p.ToFirstGame();
		p.Game.score = 100;
		// The next car passed makes it stage 7 (3 + 70 / 15), announced on the next text road tile.
		bool announced = false;
		// Dodges traffic for up to 2000 frames until some road tile has an active Game3DText child
		// reading "Stage 8".
		for (int i = 0; i < 2000 && !announced; i++)
		{
			p.Steer(intoTraffic: false);
			announced = p.Game.gameMap.transform.Cast<Transform>().Select(t => t.Find("Game3DText"))
				.Any(t => t != null && t.gameObject.activeSelf && t.GetComponent<TextMesh>().text == "Stage 8");
		}
		Assert.True(announced);
		p.UntilGameOver();
		int best = int.Parse(ValueAfter(p, "Best Score: "));
		Assert.True(best >= 100);
		p.Tap("Retry", 5).UntilGameOver();
		// A second game without help scores below the kept best, so the best stays unchanged both
		// on screen and in PlayerPrefs.
		Assert.True(int.Parse(ValueAfter(p, "Score: ")) < best);
		Assert.Equal(best.ToString(), ValueAfter(p, "Best Score: "));
		Assert.Equal(best, PlayerPrefs.GetInt("bestScore", -1));
	}

	[Fact]
	public void EveryTenthPlayEarnsACoin()
	{
		using var p = new Play();
		p.ToFirstGame().UntilGameOver();
		// Plays 2 through 10 each end at zero coins; the coin arrives only after the tenth game
		// over.
		for (int play = 2; play <= 10; play++)
		{
			Assert.Equal(0, p.Game.coins);
			p.Tap("Retry", 5).UntilGameOver();
		}
		Assert.Equal(1, p.Game.coins);
		Assert.Equal(1, PlayerPrefs.GetInt("coins", -1));
	}
}
