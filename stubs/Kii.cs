// Stand-in for the Kii Cloud SDK (users and analytics): not the SDK. Users are kept by access
// token in DIR/kii-users.json, so a stored token logs in again after a restart and an unknown one
// fails; uploaded events are appended to DIR/kii-events.txt and printed as "[kii] …".
// Every call fails while offline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiUserCallback(KiiUser user, Exception e);

	public class UserFields
	{
		internal readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public string Displayname;
		public object this[string key] { get => values.GetValueOrDefault(key); set => values[key] = value?.ToString(); }
	}

	public class KiiUser
	{
		public class Stored
		{
			public bool Pseudo { get; set; }
			public string FacebookToken { get; set; }
			public string Displayname { get; set; }
			public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();
		}

		readonly string token;
		readonly Stored stored;

		KiiUser(string token, Stored stored) { this.token = token; this.stored = stored; }

		public static KiiUser CurrentUser { get; private set; }
		public static string AccessToken => CurrentUser?.token;
		public bool IsPseudoUser => stored.Pseudo;
		public string Displayname => stored.Displayname;

		static KiiUser() => Engine.ResetHooks += () => CurrentUser = null;

		static string FilePath => Path.Combine(Engine.DataDir, "kii-users.json");

		static Dictionary<string, Stored> Load() => File.Exists(FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, Stored>>(File.ReadAllText(FilePath))
			: new Dictionary<string, Stored>();

		static void Keep(string token, Stored user)
		{
			Dictionary<string, Stored> all = Load();
			all[token] = user;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
		}

		static void Answer(KiiUserCallback callback, Func<KiiUser> login)
		{
			if (!Engine.Online) { callback(null, new Exception("offline")); return; }
			KiiUser user;
			try { user = login(); }
			catch (Exception e) { callback(null, e); return; }
			CurrentUser = user;
			callback(user, null);
		}

		public static void RegisterAsPseudoUser(UserFields fields, KiiUserCallback callback) => Answer(callback, () =>
		{
			var user = new KiiUser(Guid.NewGuid().ToString("N"), new Stored { Pseudo = true });
			user.Apply(fields);
			Engine.Print($"[kii] registered pseudo user \"{user.Displayname}\"");
			return user;
		});

		public static void LoginWithToken(string token, KiiUserCallback callback) => Answer(callback, () =>
		{
			if (!Load().TryGetValue(token, out Stored stored)) throw new Exception("unknown access token");
			Engine.Print($"[kii] logged in with stored token as \"{stored.Displayname}\"");
			return new KiiUser(token, stored);
		});

		/// <summary>The Kii user linked to that Facebook token, made on its first login.</summary>
		public static void LoginWithFacebookToken(string facebookToken, KiiUserCallback callback) => Answer(callback, () =>
		{
			if (string.IsNullOrEmpty(facebookToken)) throw new Exception("no Facebook token");
			// Users are matched by the exact token string, so a different token for the same
			// person makes a new user. The service identifies the Facebook account behind the
			// token.
			var found = Load().FirstOrDefault(u => u.Value.FacebookToken == facebookToken);
			var user = found.Key != null ? new KiiUser(found.Key, found.Value)
				: new KiiUser(Guid.NewGuid().ToString("N"), new Stored { FacebookToken = facebookToken });
			Keep(user.token, user.stored);
			Engine.Print("[kii] logged in with Facebook");
			return user;
		});

		void Apply(UserFields fields)
		{
			if (fields.Displayname != null) stored.Displayname = fields.Displayname;
			foreach (var f in fields.values) stored.Fields[f.Key] = f.Value;
			Keep(token, stored);
		}

		public void Update(UserFields fields, KiiUserCallback callback) => Answer(callback, () =>
		{
			Apply(fields);
			Engine.Print($"[kii] user \"{Displayname}\" updated: " + string.Join(", ", stored.Fields.Select(f => f.Key + "=" + f.Value)));
			return this;
		});
	}
}

namespace KiiCorp.Cloud.Analytics
{
	public class KiiEvent
	{
		public readonly string Type;
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal KiiEvent(string type) { Type = type; }
		public object this[string key] { get => values.GetValueOrDefault(key); set => values[key] = value; }
	}

	public static class KiiAnalytics
	{
		public static KiiEvent NewEvent(string type) => new KiiEvent(type);

		/// <summary>
		/// Each event is appended to a local file and printed instead of being sent. The callback
		/// runs before Upload returns.
		/// </summary>
		public static void Upload(Action<Exception> callback, params KiiEvent[] events)
		{
			if (!Engine.Online) { callback(new Exception("offline")); return; }
			foreach (KiiEvent e in events)
			{
				string line = e.Type + " " + string.Join(" ", e.values.Select(v => v.Key + "=" + v.Value));
				File.AppendAllLines(Path.Combine(Engine.DataDir, "kii-events.txt"), new[] { line });
				Engine.Print("[kii] event " + line);
			}
			callback(null);
		}
	}
}
