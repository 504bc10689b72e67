using UnityEngine;

public class Custom_ID {

	public static string HeyZapID = "0000000000";

	// The remote settings file (settings/Settings.txt). Tests may point it at a file:// URL.
	public static string SettingPath_Android = "http://localhost:8080/Settings.txt";
}
