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

	/// <summary>Launches the game: a new save folder unless one is given (a relaunch), the settings file, one frame.</summary>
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
	}

	public static void Frames(float seconds) {
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Host.Frame(1 / 60f);
	}

	public static NGUI_Manager UI { get { return NGUI_Manager._instance; } }

	/// <summary>The pillar of the next row under the player's centre, or null.</summary>
	public static Pillar PillarUnderPlayer() {
		float x = GameScene.Player.transform.position.x;
		return GameScene.NextRow().childRoad.SelectMany(r => r.childPillar)
			.FirstOrDefault(p => p.collider.bounds.min.x + 0.5f < x && x < p.collider.bounds.max.x - 0.5f);
	}

	/// <summary>Waits until a pillar of the next row is under the player, then taps and lands on it.</summary>
	public static Pillar Hop() {
		for (int i = 0; i < 600 && PillarUnderPlayer() == null; i++) Host.Frame(1 / 60f);
		Pillar p = PillarUnderPlayer();
		Host.Tap();
		p = PillarUnderPlayer() ?? p;
		GameScene.Land();
		return p;
	}
}
