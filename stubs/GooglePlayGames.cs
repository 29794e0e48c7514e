// Stand-in for Google Play Games: not the plugin. Activate makes Social use it. Sign-in succeeds
// online and fails offline; each leaderboard's best score and each achievement's progress are kept
// in DIR/games.json. Answers on a later frame and prints "[games] …".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		public class Kept
		{
			public Dictionary<string, long> Boards { get; set; } = new Dictionary<string, long>();
			public Dictionary<string, double> Achievements { get; set; } = new Dictionary<string, double>();
		}

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		bool signedIn;

		static PlayGamesPlatform() => Engine.ResetHooks += () => Instance.signedIn = false;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		static string FilePath => Path.Combine(Engine.DataDir, "games.json");
		static Kept Load() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Kept>(File.ReadAllText(FilePath)) : new Kept();
		static void Save(Kept kept) => File.WriteAllText(FilePath, JsonSerializer.Serialize(kept));

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback) => Engine.Later(0.1f, () =>
		{
			signedIn = Engine.Online;
			Engine.Print(signedIn ? "[games] signed in" : "[games] sign-in failed: offline");
			callback(signedIn);
		});

		void Report(Action<Kept> keep, string what, Action<bool> callback) => Engine.Later(0.1f, () =>
		{
			bool ok = signedIn && Engine.Online;
			if (ok)
			{
				Kept kept = Load();
				keep(kept);
				Save(kept);
			}
			Engine.Print($"[games] {what}{(ok ? "" : " failed")}");
			callback(ok);
		});

		public void ReportScore(long score, string board, Action<bool> callback) =>
			Report(k => k.Boards[board] = Math.Max(score, k.Boards.GetValueOrDefault(board)), $"score {score} reported to {board}", callback);

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
			Report(k => k.Achievements[achievementID] = Math.Max(progress, k.Achievements.GetValueOrDefault(achievementID)),
				$"achievement {achievementID} progress {progress}", callback);

		public void LoadAchievements(Action<IAchievement[]> callback) =>
			callback(Load().Achievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray());

		/// <summary>
		/// Prints the kept best scores instead of opening a leaderboard screen. ShowAchievementsUI
		/// does the same for achievements.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			Engine.Print("[games] leaderboards:");
			foreach (var b in Load().Boards) Engine.Print($"[games]   {b.Key} best {b.Value}");
		}

		public void ShowAchievementsUI()
		{
			Engine.Print("[games] achievements:");
			foreach (var a in Load().Achievements) Engine.Print($"[games]   {a.Key} {a.Value}%");
		}
	}
}
