// Stand-in for the Facebook SDK: not the SDK. The person who logs in is described by
// DIR/facebook.txt (key=value lines: first_name, last_name, gender, age_range_min,
// age_range_max, email, friends as a comma list); with no such file a login is cancelled.
// Answers on a later frame and prints "[facebook] …".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FBResult
{
	public string Error;
	public Dictionary<string, string> Fields = new Dictionary<string, string>();
	/// <summary>The friends an invitation went to.</summary>
	public string[] To;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string AccessToken { get; private set; } = string.Empty;

	static FB() => Engine.ResetHooks += () => { IsLoggedIn = false; AccessToken = string.Empty; };

	static Dictionary<string, string> Person() => Engine.ReadDataFile("facebook.txt");

	static void Answer(Action<FBResult> callback, Func<FBResult> result) =>
		Engine.Later(0.1f, () => callback(Engine.Online ? result() : new FBResult { Error = "offline" }));

	public static void Init(Action onInitComplete)
	{
		Engine.Print("[facebook] init");
		Engine.Later(0.1f, onInitComplete);
	}

	public static void Login(string scope, Action<FBResult> callback) => Answer(callback, () =>
	{
		Dictionary<string, string> person = Person();
		if (person == null)
		{
			Engine.Print("[facebook] login cancelled");
			return new FBResult { Error = "cancelled" };
		}
		IsLoggedIn = true;
		AccessToken = "fb-" + string.Join("-", new[] { "first_name", "last_name", "email" }.Select(k => person.GetValueOrDefault(k, ""))).Replace(' ', '_');
		Engine.Print($"[facebook] logged in as {person.GetValueOrDefault("first_name")} {person.GetValueOrDefault("last_name")}");
		return new FBResult();
	});

	/// <summary>Answers "/me?fields=a,b" with the fields the person has.</summary>
	public static void API(string query, Action<FBResult> callback) => Answer(callback, () =>
	{
		Dictionary<string, string> person = IsLoggedIn ? Person() : null;
		if (person == null) return new FBResult { Error = "not logged in" };
		string[] wanted = query.Substring(query.IndexOf("fields=") + 7).Split(',');
		return new FBResult { Fields = person.Where(p => wanted.Contains(p.Key) && p.Value != "").ToDictionary(p => p.Key, p => p.Value) };
	});

	/// <summary>Sends the invitation to every friend the person lists.</summary>
	public static void AppRequest(string message, Action<FBResult> callback) => Answer(callback, () =>
	{
		Dictionary<string, string> person = IsLoggedIn ? Person() : null;
		string[] friends = (person?.GetValueOrDefault("friends") ?? "").Split(',').Select(f => f.Trim()).Where(f => f != "").ToArray();
		if (friends.Length == 0)
		{
			Engine.Print("[facebook] invitation cancelled: no friends");
			return new FBResult { Error = "cancelled" };
		}
		Engine.Print($"[facebook] invitation \"{message}\" sent to {string.Join(", ", friends)}");
		return new FBResult { To = friends };
	});
}
