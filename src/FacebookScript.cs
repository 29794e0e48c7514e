using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows loginScript.loginStatusFB: START logs in and reads the profile, PART_START only
/// initialises the SDK. Also sends the invitation to play to friends.
/// </summary>
public class FacebookScript : MonoBehaviour
{
	public static readonly string[] profileKeys = {"email", "age_range_min", "age_range_max", "gender", "first_name", "last_name"};
	public LoginScript loginScript;
	/// <summary>
	/// Each of profileKeys, empty where Facebook gave none.
	/// </summary>
	public Dictionary<string, string> profile = new Dictionary<string, string>();
	/// <summary>
	/// -1 while an invitation is on its way, then the number of friends it went to.
	/// </summary>
	public int numFriendsInvited = 0;

	void Awake()
	{
		foreach(string key in profileKeys)profile[key] = string.Empty;
	}

	void Update()
	{
		if(loginScript.loginStatusFB == LOGIN_FB.START)
		{
			loginScript.loginStatusFB = LOGIN_FB.INIT;
			FB.Init(delegate { FB.Login("email,user_friends", onLogin); });
		}
		else
		if(loginScript.loginStatusFB == LOGIN_FB.PART_START)
		{
			loginScript.loginStatusFB = LOGIN_FB.INIT;
			FB.Init(delegate { loginScript.loginStatusFB = LOGIN_FB.PART_LOGGEDIN; });
		}
	}

	void onLogin(FBResult result)
	{
		if(result.Error != null || !FB.IsLoggedIn)
		{
			loginScript.loginStatusFB = LOGIN_FB.FAIL;
			return;
		}
		FB.API("/me?fields=" + string.Join(",", profileKeys), delegate(FBResult me)
		{
			if(me.Error != null)
			{
				loginScript.loginStatusFB = LOGIN_FB.FAIL;
				return;
			}
			foreach(string key in profileKeys)
			{
				string value;
				profile[key] = me.Fields.TryGetValue(key, out value) ? value : string.Empty;
			}
			loginScript.loginStatusFB = LOGIN_FB.GOTDETAILS;
		});
	}

	public void requestFriendsPlayGame()
	{
		FB.AppRequest("Come and play with me", delegate(FBResult result)
		{
			numFriendsInvited = (result.Error != null || result.To == null) ? 0 : result.To.Length;
		});
	}
}
