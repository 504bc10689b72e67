/*
 * Start calls HelloWorldString unless GameData.Ach_Premium is 1; both static methods return an
 * empty string, and Start discards the result.
 */
using UnityEngine;


public class iOSBridge : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (GameData.Ach_Premium == 1) {
            return;
		}
		
		HelloWorldString();
	}
    public static string GetLanguage()
    {
        string str = string.Empty;
       

        return str;
    }
	public static string HelloWorldString() {
		string str = string.Empty;
		return str;
	}
}
