// The start's commands: drives the frames of the scene from typed lines (wait, tap, swipe,
// screen, world, offline, online; '#' starts a comment) and prints what they ask for.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
	public class Session
	{
		public GameLogic Game { get; }

		/// <summary>A new start of the game with the data folder DIR.</summary>
		public Session(string dataDir)
		{
			Engine.Reset(dataDir);
			Game = Scene.Build();
		}

		/// <summary>Runs one command line; false for an unknown one.</summary>
		public bool Run(string line)
		{
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
			switch (n.Any(float.IsNaN) ? "" : w[0])
			{
				case "wait":
					for (int i = 0; i < (int)n[0]; i++) Engine.Frame();
					return true;
				case "tap":
					Finger(n[0], n[1], n[0], n[1], true);
					return true;
				case "swipe":
					Finger(n[0], n[1], n[2], n[3], false);
					return true;
				case "screen":
					foreach (string drawn in GUI.Drawn) Engine.Print(drawn);
					return true;
				case "world":
					World();
					return true;
				case "offline":
				case "online":
					Engine.Online = w[0] == "online";
					return true;
			}
			Engine.Print("unknown command: " + line.Trim());
			return false;
		}

		/// <summary>Touches at (x1, y1) and lifts at (x2, y2) one frame later; a tap is clicked on the lift frame.</summary>
		static void Finger(float x1, float y1, float x2, float y2, bool click)
		{
			// Layout points have their origin top left; touch positions bottom left, in pixels.
			Touch At(float x, float y, TouchPhase phase) => new Touch { phase = phase, position = new Vector2(x, Screen.height - y) };
			Engine.Frame(new[] { At(x1, y1, TouchPhase.Began) });
			Engine.Frame(new[] { At(x2, y2, TouchPhase.Ended) }, click ? new Vector2(x2, y2) : (Vector2?)null);
		}

		void World()
		{
			string Where(GameObject go) => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00}",
				go.name.Replace("(Clone)", ""), go.transform.position.x, go.transform.position.z);
			if (Game.player_modelObj.model) Engine.Print("car " + Where(Game.player_modelObj.model));
			foreach (GameObject go in Game.obstacleList.Where(g => g)) Engine.Print("obstacle " + Where(go));
			foreach (GameObject go in Game.bonusList.Where(g => g)) Engine.Print("coin " + Where(go));
			foreach (GameObject go in Game.sceneryList.Where(g => g)) Engine.Print("building " + Where(go));
			foreach (Transform text in Game.gameMap.transform.Cast<Transform>().Select(t => t.Find("Game3DText")).Where(t => t && t.gameObject.activeInHierarchy))
				Engine.Print(string.Format(CultureInfo.InvariantCulture, "road text \"{0}\" {1:0.00}", text.GetComponent<TextMesh>().text, text.position.z));
			foreach (GameObject go in Game.selectList.Where(g => g)) Engine.Print("lineup " + Where(go));
			if (Game.mainLight.activeInHierarchy) Engine.Print("light main");
			Transform lights = Game.carHeadlights.transform;
			if (lights.gameObject.activeInHierarchy) Engine.Print(string.Format(CultureInfo.InvariantCulture, "headlights {0:0.00} {1:0.00}", lights.position.x, lights.position.z));
		}
	}
}
