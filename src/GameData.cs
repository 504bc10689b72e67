/*
 * Holds the game's shared state and tunable settings as static fields. When the component wakes it
 * loads them from PlayerPrefs and EncryptedPlayerPrefs, and it then overrides selected values from
 * a downloaded settings file. Awake fills the colour tables, sets the EncryptedPlayerPrefs key
 * array and calls Read_Achievement_Data before calling CustomHeyZap. Start launches LoadSetting
 * and applies the stored values through GameLogic right away. Once the download finishes, the
 * coroutine parses it, reapplies the values through GameLogic and saves everything with
 * Write_Achievement_Data. The high score and coin count are saved offset by 3, so WriteFastData
 * and Read_Achievement_Data must change together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.IO;

/// <summary>
/// Its only instance fields are www and path; every other field is static and shared by all code
/// that reads GameData.
/// </summary>
public class GameData : MonoBehaviour {

	public static int Number_OF_Rows = 7;
	public static int charoffset = 95;

	public static Color[] shapeColors;

	/// <summary>
	/// Screens the game can be on; currentScreen is the field that holds one of them.
	/// </summary>
	public enum CurrentScreen {
		MainMenu,
		Setting,
		GamePlay,
		Helps,
		Character
	};

	public static CurrentScreen currentScreen;

	public static bool isReadytoplay = true;

	public static bool isMusic = true;
	public static bool isSound = true;

	public static bool isinitStarted = false;

	public static bool isStarted = false;
	
	public static bool isSplashOver = false;



	public static int currentPrice = 5;

	public static bool isExtratoShow = false;

	public static bool isHelpProgress = false;
	
	public static bool isScoreBeat = false;

	public static bool isScreenshotTaken = false;

	public static bool isTweetPosted = false;

	/// <summary>
	/// Saved on disk as this value plus 3, and reduced by 3 again on load; see WriteFastData and
	/// Read_Achievement_Data.
	/// </summary>
	public static int normalHighScore = 0;
	public static int gameover_Count = 0;
	public static int video_Count = 0;
	public static int prize_Count = 0;
	public static int BannerLife = 0;

	public static string LinkTestTemp = string.Empty;
	public static int CustomQualityLevel= 0;
	public static int MusicSetting = 1;
	public static int SoundSetting = 1;

	
	/// <summary>
	/// The defaults set here match those in Read_Achievement_Data and Clear_Achievement_Data, so a
	/// changed default has to be changed in all three places. The settings file read by LoadSetting
	/// can override these values at runtime.
	/// </summary>
	public static int ADBanner = 1;

	public static int ADCount = 7;
	public static int ADSeconds = 45;
	public static int ADVideoCount = 6;



	public static int currentColor = 0;

	public static Color32[] BGColors;

	public static int gameCenterHighScore =0;

	public static int scoretoBeat =0;
	public static int currentScore=0;

	public static bool isInitalGame =true;


	public static int BonuseSequence =0;

	public static int Current_iOSCAP= 0;

	// Achivement Signal Variables...
	
	public static int Ach_Premium = 0;
	public static int SurPrizeGift = 0;

	public static int Set_DeviceZoom=1;
	public static int Set_TrailEffect=1;

	/// <summary>
	/// These Set_ values are stored in EncryptedPlayerPrefs, while Set_DeviceZoom and
	/// Set_TrailEffect above use plain PlayerPrefs.
	/// </summary>
	public static int Set_SurPrizePoint = 50;
	public static int Set_PrizeCount = 25;
	public static int Set_PrizePoint = 5;
	public static int Set_RewardPoint = 20;
	public static int Set_PurchaseFactor = 10;

	public static int Set_GlobalSpeed = 100;
	public static int Set_InGameCubeFrequency = 13;

	public static int GraphicsSetting = 0;


	public static int ADMethod = 0;





	// Ideal ... iOS
	public static int iOS_ipad_CAP = 0;
	/// <summary>
	/// None of the methods here read or write these iOS cap fields; Clear_Achievement_Data only
	/// resets their PlayerPrefs entries to 0.
	/// </summary>
	public static int iOS_ipadRatina_CAP = 0;
	public static int iOS_iphone4_CAP = 0;
	public static int iOS_iphone6_CAP = 0;
	public static int iOS_iphone5S_CAP = 0;
	public static int iOS_iphone5_CAP = 0;
	


	// Ideal ... android
	public static int android_Limit1 = 900;
	/// <summary>
	/// Loaded from PlayerPrefs by Read_Achievement_Data and overridable by the downloaded settings
	/// file, like the caps below.
	/// </summary>
	public static int android_Limit2 = 1300;
	public static int android_Limit3 = 2000;
	
	public static int android_Limit1_CAP = 13;
	public static int android_Limit2_CAP = 10;
	public static int android_Limit3_CAP = 8;
	public static int android_LowestCap = 13;


	public static float ADTimer = 0f;
	public static int Counter_AD = 0;
	public static int DummyPillar = 0;
	public static int targetAdNumber = 15;

	public static int coinCount = 0;


	void Awake(){

		// After Awake the array has one entry, opaque white.
		shapeColors = new Color[1]; shapeColors[0] = new Color (1.0f,1.0f,1.0f);


		// Four opaque background colours, so valid indices are 0 to 3.
		BGColors = new Color32[4];
		BGColors [0] = new Color32 (56,131,255,255);
		BGColors [1] = new Color32 (246,72,147,255);
		BGColors [2] = new Color32 (160,95,255,255);
		BGColors [3] = new Color32 (0,217,219,255);

		// Assigned before Read_Achievement_Data below, which is the first EncryptedPlayerPrefs use
		// in this class.
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_1";
		EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_2";
		EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_3";
		EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_4";
		EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_5";

		// Saved values replace the field initializers from here on, with missing keys falling back
		// to each read's default.
		GameData.Read_Achievement_Data ();

		CustomHeyZap.instance.CustomAwake ();
	}

	void Start (){

		// The coroutine runs until it yields on the download and then control returns here. The
		// three GameLogic calls below therefore apply the values Awake loaded, and LoadSetting
		// repeats them once the file is parsed.
		StartCoroutine ("LoadSetting");

		GameLogic._instance.SetData ();
		GameLogic._instance.SetAndroidQuality ();
		GameLogic._instance.SetiOSQuality ();
	
	}




	/// <summary>
	/// Downloads the settings file, saves it as Settings.txt under persistentDataPath and reads it
	/// line by line. Each entry is a key line, one ignored line, then the value line. For example,
	/// the lines ADSeconds, anything, 30 set ADSeconds to 30. Lines that match no key are skipped
	/// one at a time. LinkTestTemp is kept as a raw string, and Write_Achievement_Data does not
	/// store it.
	/// </summary>
	private IEnumerator LoadSetting()
	{
		
		// Yielding the request suspends the coroutine until it finishes; its bytes are then
		// written to disk as they are.
		www = new WWW(Custom_ID.SettingPath_Android);
		yield return www;

		path = System.IO.Path.Combine(Application.persistentDataPath, "Settings.txt");
		File.WriteAllBytes (path, www.bytes);
		 
		// The reader is opened outside the try, so an error opening the file ends the coroutine
		// before the GameLogic calls and the final save below.
		StreamReader reader = new StreamReader (path);
		try {
		while (!reader.EndOfStream) {
		string line = reader.ReadLine();  
		
			// The value line must be a plain integer, because int.Parse throws on anything else.
			// A throw ends the parse; the reader is still closed and the values read are applied.
			// Each matched key saves all settings at once, so values parsed earlier are kept.
			if(line == "ADSeconds") { reader.ReadLine(); ADSeconds = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "ADMethod") { reader.ReadLine(); ADMethod = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "ADVideoCount") { reader.ReadLine(); ADVideoCount = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "ADCount") { reader.ReadLine(); ADCount = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			 
			else if(line == "Set_RewardPoint") { reader.ReadLine(); Set_RewardPoint = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "Set_PrizePoint") { reader.ReadLine(); Set_PrizePoint = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "Set_PrizeCount") { reader.ReadLine(); Set_PrizeCount = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "Set_SurPrizePoint") { reader.ReadLine(); Set_SurPrizePoint = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }

			else if(line == "Set_DeviceZoom") { reader.ReadLine(); Set_DeviceZoom = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data ();   }
			else if(line == "Set_TrailEffect") { reader.ReadLine(); Set_TrailEffect = int.Parse(reader.ReadLine());  GameData.Write_Achievement_Data ();    }
			else if(line == "Set_GlobalSpeed") { reader.ReadLine(); Set_GlobalSpeed = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "Set_InGameCubeFrequency") { reader.ReadLine(); Set_InGameCubeFrequency = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "Set_PurchaseFactor") { reader.ReadLine(); Set_PurchaseFactor = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }

			else if(line == "ADBanner") { reader.ReadLine(); ADBanner = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }


		 else if(line == "android_Limit1") { reader.ReadLine(); android_Limit1 = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "android_Limit2") { reader.ReadLine(); android_Limit2 = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "android_Limit3") { reader.ReadLine(); android_Limit3 = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
																												    
			else if(line == "android_Limit1_CAP") { reader.ReadLine(); android_Limit1_CAP = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "android_Limit2_CAP") { reader.ReadLine(); android_Limit2_CAP = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "android_Limit3_CAP") { reader.ReadLine(); android_Limit3_CAP = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }
			else if(line == "android_LowestCap") { reader.ReadLine(); android_LowestCap = int.Parse(reader.ReadLine()); GameData.Write_Achievement_Data (); }

		else	if(line == "LinkTestTemp") { reader.ReadLine();LinkTestTemp = reader.ReadLine(); GameData.Write_Achievement_Data (); }


		}
		} catch (System.Exception e) {
			Debug.Log(e);
		}
		reader.Close();



		// Reapplies the values that now include the downloaded ones; here the iOS step runs before
		// the Android step, the reverse of the order in Start.
		GameLogic._instance.SetData ();
		GameLogic._instance.SetiOSQuality ();
		GameLogic._instance.SetAndroidQuality ();

		// This final save covers all fields even when the file held no known key.
		GameData.Write_Achievement_Data ();
		yield return 0;

		
	}






	/// <summary>
	/// Instance state used only by LoadSetting: the download request and the local path of the
	/// saved file.
	/// </summary>
	WWW www;
	string path;







	/// <summary>
	/// Resets only these two flags and leaves scores, coins and settings untouched.
	/// </summary>
	public static	void ResetGameData()
	{
		isInitalGame = true;
		isExtratoShow = false;

	}

	#region Serialization

	/// <summary>
	/// Each value falls back to the given default when its key is absent. The score and coins undo
	/// the +3 offset from WriteFastData and clamp at 0. A stored 13 reads back as 10, while a
	/// missing key gives 0 - 3 = -3, which is clamped to 0.
	/// </summary>
	public static void Read_Achievement_Data() 
	{

		normalHighScore = EncryptedPlayerPrefs.GetInt("normalHighScore",0); normalHighScore-=3; if(normalHighScore<0)normalHighScore=0;
		coinCount = EncryptedPlayerPrefs.GetInt("coinCount",0); coinCount-=3; if(coinCount<0)coinCount=0;


		Ach_Premium = EncryptedPlayerPrefs.GetInt("Ach_Premium",0);
		SurPrizeGift = EncryptedPlayerPrefs.GetInt("SurPrizeGift",0);

		MusicSetting = PlayerPrefs.GetInt("MusicSetting",1);
		SoundSetting = PlayerPrefs.GetInt("SoundSetting",1);
		// The default of 1 here differs from the field initializer of 0.
		GraphicsSetting = PlayerPrefs.GetInt("GraphicsSetting",1);

		BannerLife = PlayerPrefs.GetInt("BannerLife",0);

		ADBanner = PlayerPrefs.GetInt("ADBanner",1);
		ADSeconds = PlayerPrefs.GetInt("ADSeconds",45);
		ADMethod = PlayerPrefs.GetInt("ADMethod",0);
		ADVideoCount = PlayerPrefs.GetInt("ADVideoCount",6);//Default =6;
		ADCount = PlayerPrefs.GetInt("ADCount",7);//Default =7;

		

		Set_DeviceZoom = PlayerPrefs.GetInt("Set_DeviceZoom",1);
		Set_TrailEffect = PlayerPrefs.GetInt("Set_TrailEffect",1);

		Set_RewardPoint = EncryptedPlayerPrefs.GetInt("Set_RewardPoint",20);
		Set_PrizePoint = EncryptedPlayerPrefs.GetInt("Set_PrizePoint",5);
		Set_PrizeCount = EncryptedPlayerPrefs.GetInt("Set_PrizeCount",25);
		Set_SurPrizePoint = EncryptedPlayerPrefs.GetInt("Set_SurPrizePoint",50);

		Set_GlobalSpeed = EncryptedPlayerPrefs.GetInt("Set_GlobalSpeed",100);
		Set_InGameCubeFrequency = EncryptedPlayerPrefs.GetInt("Set_InGameCubeFrequency",13);
		Set_PurchaseFactor = EncryptedPlayerPrefs.GetInt("Set_PurchaseFactor",10);



		android_Limit1 = PlayerPrefs.GetInt("android_Limit1",900);
		android_Limit2 = PlayerPrefs.GetInt("android_Limit2",1300);
		android_Limit3 = PlayerPrefs.GetInt("android_Limit3",2000);
		
		android_Limit1_CAP = PlayerPrefs.GetInt("android_Limit1_CAP",13);
		android_Limit2_CAP = PlayerPrefs.GetInt("android_Limit2_CAP",10);
		android_Limit3_CAP = PlayerPrefs.GetInt("android_Limit3_CAP",8);
		android_LowestCap = PlayerPrefs.GetInt("android_LowestCap",13);

	}

	/// <summary>
	/// Overwrites the saved entries with defaults but leaves the static fields in memory unchanged,
	/// so Read_Achievement_Data must run before the reset values show. The score and coins are
	/// saved as 0, which still reads back as 0 after the -3 clamp. BannerLife is not reset here.
	/// </summary>
	public static void Clear_Achievement_Data() 
	{

		EncryptedPlayerPrefs.SetInt ("normalHighScore", 0);
		EncryptedPlayerPrefs.SetInt ("coinCount", 0);
			
		EncryptedPlayerPrefs.SetInt ("Ach_Premium", 0);

		EncryptedPlayerPrefs.SetInt ("SurPrizeGift", 0);

		PlayerPrefs.SetInt ("MusicSetting", 1);
		PlayerPrefs.SetInt ("SoundSetting", 1);

		PlayerPrefs.SetInt ("GraphicsSetting", 1);

		PlayerPrefs.SetInt ("ADSeconds", 45);
		PlayerPrefs.SetInt ("ADBanner", 1);
		PlayerPrefs.SetInt ("ADMethod", 0);
		PlayerPrefs.SetInt ("ADVideoCount", 6);
		PlayerPrefs.SetInt ("ADCount", 7);

		PlayerPrefs.SetInt ("Set_DeviceZoom", 1);
		PlayerPrefs.SetInt ("Set_TrailEffect", 1);

		EncryptedPlayerPrefs.SetInt ("Set_PrizePoint", 5);
		EncryptedPlayerPrefs.SetInt ("Set_SurPrizePoint", 50);
		EncryptedPlayerPrefs.SetInt ("Set_PrizeCount", 25);
		EncryptedPlayerPrefs.SetInt ("Set_RewardPoint", 20);
		EncryptedPlayerPrefs.SetInt ("Set_GlobalSpeed", 100);
		EncryptedPlayerPrefs.SetInt ("Set_InGameCubeFrequency", 13);
		EncryptedPlayerPrefs.SetInt ("Set_PurchaseFactor", 10);


		PlayerPrefs.SetInt ("android_Limit1", 900);
		PlayerPrefs.SetInt ("android_Limit2", 1300);
		PlayerPrefs.SetInt ("android_Limit3", 2000);

		PlayerPrefs.SetInt ("android_Limit1_CAP", 13);
		PlayerPrefs.SetInt ("android_Limit2_CAP", 10);
		PlayerPrefs.SetInt ("android_Limit3_CAP", 8);
		PlayerPrefs.SetInt ("android_LowestCap", 13);

		PlayerPrefs.SetInt ("iOS_iphone6_CAP", 0);
		PlayerPrefs.SetInt ("iOS_iphone5S_CAP", 0);
		PlayerPrefs.SetInt ("iOS_iphone5_CAP", 0);
		PlayerPrefs.SetInt ("iOS_ipad_CAP", 0);
		PlayerPrefs.SetInt ("iOS_ipadRatina_CAP", 0);
		PlayerPrefs.SetInt ("iOS_iphone4_CAP", 0);

	}


	/// <summary>
	/// Saves every persisted field under the keys Read_Achievement_Data uses, starting with the
	/// score and coin pair. Each key goes to either EncryptedPlayerPrefs or plain PlayerPrefs and
	/// has to use the same store in the read, write and clear methods.
	/// </summary>
	public static void Write_Achievement_Data() 
	{

		WriteFastData ();

		EncryptedPlayerPrefs.SetInt ("Ach_Premium", Ach_Premium);

		EncryptedPlayerPrefs.SetInt ("SurPrizeGift", SurPrizeGift);

		PlayerPrefs.SetInt ("MusicSetting", MusicSetting);
		PlayerPrefs.SetInt ("SoundSetting", SoundSetting);

		PlayerPrefs.SetInt ("GraphicsSetting", GraphicsSetting);

		PlayerPrefs.SetInt ("BannerLife", BannerLife);

		PlayerPrefs.SetInt ("ADSeconds", ADSeconds);
		PlayerPrefs.SetInt ("ADBanner", ADBanner);
		PlayerPrefs.SetInt ("ADMethod", ADMethod);
		PlayerPrefs.SetInt ("ADVideoCount", ADVideoCount);
		PlayerPrefs.SetInt ("ADCount", ADCount);

		PlayerPrefs.SetInt ("Set_DeviceZoom", Set_DeviceZoom);
		PlayerPrefs.SetInt ("Set_TrailEffect", Set_TrailEffect);

		EncryptedPlayerPrefs.SetInt ("Set_PrizePoint", Set_PrizePoint);
		EncryptedPlayerPrefs.SetInt ("Set_PrizeCount", Set_PrizeCount);
		EncryptedPlayerPrefs.SetInt ("Set_SurPrizePoint", Set_SurPrizePoint);
		EncryptedPlayerPrefs.SetInt ("Set_RewardPoint", Set_RewardPoint);
		EncryptedPlayerPrefs.SetInt ("Set_GlobalSpeed", Set_GlobalSpeed);
		EncryptedPlayerPrefs.SetInt ("Set_InGameCubeFrequency", Set_InGameCubeFrequency);
		EncryptedPlayerPrefs.SetInt ("Set_PurchaseFactor", Set_PurchaseFactor);


		PlayerPrefs.SetInt ("android_Limit1", android_Limit1);
		PlayerPrefs.SetInt ("android_Limit2", android_Limit2);
		PlayerPrefs.SetInt ("android_Limit3", android_Limit3);

		PlayerPrefs.SetInt ("android_Limit1_CAP", android_Limit1_CAP);
		PlayerPrefs.SetInt ("android_Limit2_CAP", android_Limit2_CAP);
		PlayerPrefs.SetInt ("android_Limit3_CAP", android_Limit3_CAP);
		PlayerPrefs.SetInt ("android_LowestCap", android_LowestCap);

	}
	
	

	/// <summary>
	/// Saves only the high score and coin count, each plus 3, so 10 coins are stored as 13. It can
	/// be called on its own when just these two values have changed.
	/// </summary>
	public static void WriteFastData(){

		EncryptedPlayerPrefs.SetInt ("normalHighScore", normalHighScore +3);
		EncryptedPlayerPrefs.SetInt ("coinCount", coinCount +3);
	}



	#endregion


	

}
