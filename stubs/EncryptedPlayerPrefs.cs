// Stand-in for EncryptedPlayerPrefs: ints saved through PlayerPrefs with a keyed check beside
// each value, so a value edited outside the game reads back as the default.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs {
	/// <summary>Secret words mixed into every check; must be set before the first call.</summary>
	public static string[] keys;

	public static void SetInt(string key, int value) {
		string text = value.ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, text);
		PlayerPrefs.SetString(CheckKey(key), Check(key, text));
	}

	/// <summary>The stored value, or defaultValue if none is stored or its check does not match.</summary>
	public static int GetInt(string key, int defaultValue) {
		string text = PlayerPrefs.GetString(key, null);
		string check = PlayerPrefs.GetString(CheckKey(key), null);
		if (text == null || check != Check(key, text)) return defaultValue;
		return int.Parse(text, CultureInfo.InvariantCulture);
	}

	static string CheckKey(string key) {
		return key + "_check";
	}

	// HMAC-SHA256 keyed with keys[], over the key name and the value text.
	static string Check(string key, string text) {
		byte[] secret = Encoding.UTF8.GetBytes(string.Join("\n", keys));
		byte[] message = Encoding.UTF8.GetBytes(key + "\n" + text);
		return System.Convert.ToHexString(HMACSHA256.HashData(secret, message));
	}
}
