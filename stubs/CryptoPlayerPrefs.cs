// Stand-in for the CryptoPlayerPrefs asset: not the asset. Stores through PlayerPrefs, unencrypted;
// the salt is accepted and unused.
using UnityEngine;

public static class CryptoPlayerPrefs
{
	public static void setSalt(int salt) { }
	public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);
	public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
	public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);
	public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
	public static void Save() => PlayerPrefs.Save();
}
