// Stand-in for Unity's Social facade and the namespaces the scripts import: not Unity. Social
// hands each call to the active platform; until one is activated, sign-in fails and nothing is kept.
using System;

namespace UnityEngine.UI { }
namespace UnityEngine.Events { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Only id and percentCompleted are declared in this stub; Unity's IAchievement also has
	/// completed, hidden, lastReportedDate and ReportProgress. Unity's ISocialPlatform likewise
	/// declares more members, such as LoadScores and CreateLeaderboard.
	/// </summary>
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser => this;
			public void Authenticate(Action<bool> callback) => callback(false);
			public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
			public void LoadAchievements(Action<IAchievement[]> callback) => callback(new IAchievement[0]);
			public void ShowAchievementsUI() { }
			public void ShowLeaderboardUI() { }
		}

		static ISocialPlatform active;
		static Social() => Engine.ResetHooks += () => active = null;

		public static ISocialPlatform Active { get => active ??= new NoPlatform(); set => active = value; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
