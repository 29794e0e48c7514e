/*
 * Covers the sign-in paths. Answering No registers a pseudo user, and its token, kept in
 * PlayerPrefs, logs in again after a restart. Answering Yes logs in to Facebook and updates the
 * user from the profile. A missing profile cancels the login and falls back to a pseudo user, and
 * an offline start skips the prompt until the connection returns. Restarts reuse the data folder,
 * so the stored token and the service's stored users carry over between sessions.
 */
using System.IO;
using System.Linq;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

public class SignInTests
{
	/// <summary>
	/// The profile has every field the login reads, including a friends list and an age range of 21
	/// to 24.
	/// </summary>
	static void WriteFacebookPerson(Play p) => File.WriteAllText(Path.Combine(p.Data, "facebook.txt"),
		"first_name=Ann\nlast_name=Lee\ngender=female\nage_range_min=21\nage_range_max=24\nemail=ann@example.com\nfriends=Bob, Cy\n");

	[Fact]
	public void NoGivesAPseudoUserWhoseTokenSignsInAgainAfterARestart()
	{
		using var p = new Play();
		p.ToMenu();
		Assert.Contains("[kii] registered pseudo user \"Phone\"", p.Printed());
		// The token must be non-empty for the restart to log in with it.
		string token = PlayerPrefs.GetString("usertoken");
		Assert.NotEmpty(token);
		p.Tap("Tap Here");
		// Analytics events carry the signed-in user's name.
		Assert.Contains("[kii] event pressedPlay buttonPlay=1 userName=Phone", p.Printed());
		p.Tap("OK", 5).UntilGameOver();
		Assert.Contains(p.Printed(), l => l.StartsWith("[kii] event gameOver gameOverScore=") && l.Contains("userName=Phone"));

		p.Start();
		p.Do("wait 90");
		// With a stored token the Facebook prompt is skipped.
		Assert.False(p.Shows("Link with Facebook?"));
		Assert.Contains("[kii] logged in with stored token as \"Phone\"", p.Printed());
		Assert.Equal(token, KiiUser.AccessToken);
		p.Tap("Tap Here", 5);
		Assert.Contains("[kii] event pressedPlay buttonPlay=1 userName=Phone", p.Printed());
	}

	[Fact]
	public void YesLogsInToFacebookAndLinksTheKiiUserWithTheProfile()
	{
		using var p = new Play();
		WriteFacebookPerson(p);
		p.Do("wait 90").Tap("Yes", 120);
		Assert.Equal(LOGIN_STATUS.LOGGEDIN, p.Game.loginScript.loginStatus);
		var printed = p.Printed();
		Assert.Contains("[facebook] logged in as Ann Lee", printed);
		// The expected update lists its fields in a fixed order: email, age_range_max, gender,
		// first_name, last_name.
		Assert.Contains(printed, l => l.StartsWith("[kii] user \"Ann Lee\" updated: email=ann@example.com, age_range_max=24, gender=female, first_name=Ann, last_name=Lee"));
		Assert.Contains("[kii] event loginFemale buttonFemale=1 userName=Ann Lee", printed);
		// An age range of 21 to 24 is expected to log the 18to21 event.
		Assert.Contains("[kii] event login18to21 button18to21=1 userName=Ann Lee", printed);
		Assert.False(KiiUser.CurrentUser.IsPseudoUser);
	}

	[Fact]
	public void ACancelledFacebookLoginEndsInAPseudoUser()
	{
		using var p = new Play();
		// No facebook.txt is written here, so the Facebook login is cancelled and the game falls
		// back to a pseudo user.
		p.Do("wait 90").Tap("Yes", 120);
		var printed = p.Printed();
		Assert.Contains("[facebook] login cancelled", printed);
		Assert.Contains("[kii] registered pseudo user \"Phone\"", printed);
		Assert.Equal(LOGIN_KII.LOGGEDIN_OK_PSE, p.Game.loginScript.loginStatusKII);
	}

	[Fact]
	public void OfflineTheMenuWorksWithoutSignInUntilTheConnectionReturns()
	{
		using var p = new Play(online: false);
		p.Do("wait 90");
		Assert.False(p.Shows("Link with Facebook?"));
		Assert.True(p.Shows("Tap Here"));
		Assert.Contains(p.Screen(), l => l.StartsWith("texture \"imageEarn\""));
		// Offline, no sign-in is attempted at all, and Earn is drawn as a plain texture.
		Assert.DoesNotContain(p.Printed(), l => l.StartsWith("[kii]") || l.StartsWith("[facebook]"));
		p.Do("online", "wait 90");
		Assert.True(p.Shows("Link with Facebook?"));
	}

	[Fact]
	public void AStoredTokenTheServiceNoLongerKnowsGivesANewPseudoUser()
	{
		using var p = new Play();
		p.ToMenu();
		string token = PlayerPrefs.GetString("usertoken");
		// Removing the service's user store makes the saved token unknown, so the restart must
		// register a new pseudo user with a different token.
		File.Delete(Path.Combine(p.Data, "kii-users.json"));
		p.Start();
		p.Do("wait 90");
		Assert.Contains("[kii] registered pseudo user \"Phone\"", p.Printed());
		Assert.NotEqual(token, PlayerPrefs.GetString("usertoken"));
		Assert.Equal(LOGIN_STATUS.LOGGEDIN, p.Game.loginScript.loginStatus);
	}
}
