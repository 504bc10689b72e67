// Test helper: a fresh launch of the example's scene per test, with the engine's and the game's
// static state put back as it was before any scene ran, a seeded random generator and its own
// save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame {
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot();
	public static readonly string Settings = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../settings/Settings.txt"));
	public static string SaveDir;

	static List<KeyValuePair<FieldInfo, object>> Snapshot() {
		return new[] { typeof(GameLogic).Assembly, typeof(Host).Assembly }.SelectMany(a => a.GetTypes())
			.Where(t => t != typeof(Host) && !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly)
			.Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null)))).ToList();
	}
	static object Copy(object v) { return v is Array ? ((Array)v).Clone() : v; }

	/// <summary>Launches the game: a new save folder unless one is given (a relaunch), the settings file, frames until they are applied.</summary>
	public static void Launch(string saveDir = null, string settingsFile = null, int seed = 1) {
		Host.Clear();
		foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, Copy(f.Value));
		HeyzapAds.ResetForTests();
		UnityEngine.Random.seed = seed;
		SaveDir = saveDir ?? Directory.CreateTempSubdirectory("game").FullName;
		Application.persistentDataPath = SaveDir;
		Custom_ID.SettingPath_Android = new Uri(settingsFile ?? Settings).AbsoluteUri;
		GameScene.Build();
		Frames(0.1f);
		Settle();
	}

	/// <summary>Runs frames until GameData.LoadSetting has read the settings file and applied it.</summary>
	public static void Settle() {
		GameData d = UnityEngine.Object.FindObjectsOfType<GameData>()[0];
		FieldInfo path = typeof(GameData).GetField("path", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int i = 0; i < 600 && path.GetValue(d) == null; i++) Host.Frame(1 / 60f);
		Host.Frame(1 / 60f);
	}

	public static void Frames(float seconds) {
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Host.Frame(1 / 60f);
	}

	public static NGUI_Manager UI { get { return NGUI_Manager._instance; } }

	/// <summary>The first pillar of the next row that wants (pillar, player's x), or null.</summary>
	public static Pillar Find(Func<Pillar, float, bool> want) {
		float x = GameScene.Player.transform.position.x;
		return GameScene.NextRow().childRoad.SelectMany(r => r.childPillar).FirstOrDefault(p => want(p, x));
	}

	/// <summary>The pillar's top is under the player's centre.</summary>
	public static bool Under(Pillar p, float x) { return p.collider.bounds.min.x + 0.5f < x && x < p.collider.bounds.max.x - 0.5f; }

	public static Pillar PillarUnderPlayer() { return Find(Under); }

	/// <summary>Waits until a pillar of the next row is as wanted (default: under the player), then taps and lands.</summary>
	public static Pillar Hop(Func<Pillar, float, bool> want = null) {
		want = want ?? Under;
		for (int i = 0; i < 3600 && Find(want) == null; i++) Host.Frame(1 / 60f);
		Pillar p = Find(want);
		Host.Tap();
		p = Find(want) ?? p;
		GameScene.Land();
		return p;
	}

	/// <summary>Waits until no pillar of the next row is under any part of the player, then taps and lands: a fall into a gap.</summary>
	public static string Miss() {
		for (int i = 0; i < 3600 && Find((p, x) => p.collider.bounds.min.x < x + 2 && x - 2 < p.collider.bounds.max.x) != null; i++) Host.Frame(1 / 60f);
		Host.Tap();
		return GameScene.Land();
	}

	/// <summary>GameLogic.StartGame, then half a second of frames.</summary>
	public static void StartRun() {
		GameLogic._instance.StartGame();
		Frames(0.5f);
	}

	/// <summary>A run of play seconds ending in gameoverCol, then 0.7 s of menu.</summary>
	public static void Run(float play = 0.6f) {
		GameLogic._instance.StartGame();
		Frames(play);
		GameScene.Hit("gameoverCol");
		Frames(0.7f);
	}

	/// <summary>Presses a button as the example does: only while it is shown.</summary>
	public static void Press(GameObject button, Action press) {
		Assert.True(button.activeInHierarchy, button.name + " is not shown");
		press();
	}

	/// <summary>Saves the game's values and launches again on the same save folder.</summary>
	public static void Relaunch() {
		GameData.Write_Achievement_Data();
		Launch(SaveDir);
	}

	/// <summary>A settings file in LoadSetting's format (key, description, value per entry), given line by line.</summary>
	public static string SettingsFile(params string[] lines) {
		string file = Path.Combine(Directory.CreateTempSubdirectory("settings").FullName, "Settings.txt");
		File.WriteAllLines(file, lines);
		return file;
	}

	public static string Sound { get { AudioClip c = AudioManager._instance.effect_AudioSource.lastPlayed; return c == null ? null : c.name; } }
}
