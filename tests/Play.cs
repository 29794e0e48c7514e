// Drives the start's own scene through its commands, as a player would, for the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "roadgame-test-" + Guid.NewGuid().ToString("N"));
	public Session Session;
	int mark;

	public Play(bool online = true)
	{
		Start(online);
	}

	public GameLogic Game => Session.Game;

	/// <summary>A new start with the same data folder.</summary>
	public void Start(bool online = true)
	{
		Session = new Session(Data);
		mark = 0;
		Engine.Online = online;
	}

	public Play Do(params string[] lines)
	{
		foreach (string line in lines) Assert.True(Session.Run(line), line);
		Assert.Empty(Engine.Exceptions);
		return this;
	}

	/// <summary>Taps the centre of the button (or texture) whose text or texture name is given, then lets the next screen slide in.</summary>
	public Play Tap(string text, int wait = 60)
	{
		string line = Screen().FirstOrDefault(l => l.Contains($" \"{text}\" "));
		Assert.True(line != null, $"no \"{text}\" on screen:\n" + string.Join("\n", Screen()));
		float[] r = line.Substring(line.LastIndexOf('(') + 1).TrimEnd(')').Split(',').Select(float.Parse).ToArray();
		return Do($"tap {r[0] + r[2] / 2} {r[1] + r[3] / 2}", $"wait {wait}");
	}

	public List<string> Screen() => GUI.Drawn;
	public bool Shows(string text) => Screen().Any(l => l.Contains($"\"{text}\""));

	/// <summary>What the stand-ins printed since the last call.</summary>
	public List<string> Printed()
	{
		List<string> lines = Engine.Output.Skip(mark).ToList();
		mark = Engine.Output.Count;
		return lines;
	}

	/// <summary>A new player answers the Facebook prompt with No and reaches the menu.</summary>
	public Play ToMenu()
	{
		Do("wait 90");
		return Tap("No", 90);
	}

	/// <summary>A new player's first normal game, past its help.</summary>
	public Play ToFirstGame() => ToMenu().Tap("Tap Here").Tap("OK", 5);

	/// <summary>From the menu, buys the coin pack on Earn's row at layout height y with the billing stand-in's pay switch, and returns to the menu.</summary>
	public Play BuyCoins(int y)
	{
		Tap("imageEarn");
		Prime31.GoogleIAB.testPurchasesPay = true;
		Do($"tap 640 {y}", "wait 30").Tap("OK", 90);
		Prime31.GoogleIAB.testPurchasesPay = false;
		return Tap("Menu");
	}

	int lastSteer = -1000;

	/// <summary>One frame, first tapping to change lanes when the nearest oncoming car is in the wrong lane: the car's own lane to dodge it, the other to hit it.</summary>
	public Play Steer(bool intoTraffic)
	{
		Vector3 car = Game.player_modelObj.model.transform.localPosition;
		GameObject next = Game.obstacleList.Where(o => o && o.transform.localPosition.z < car.z - 4)
			.OrderByDescending(o => o.transform.localPosition.z).FirstOrDefault();
		if (next != null && ((next.transform.localPosition.x > 0) == (car.x > 0)) != intoTraffic && Engine.FrameCount > lastSteer + 60)
		{
			lastSteer = Engine.FrameCount;
			return Do("tap 384 600");
		}
		return Do("wait 1");
	}

	/// <summary>Waits, with no input, until the game over panel shows.</summary>
	public Play UntilGameOver()
	{
		for (int i = 0; i < 8000 && !Shows("imageGameOver"); i++) Do("wait 1");
		Assert.True(Shows("imageGameOver"));
		return Do("wait 60");
	}

	public void Dispose()
	{
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
	}
}
