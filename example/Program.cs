// The example host: sets where saved data lives, builds the scene, then runs frames at 60 a second
// and turns commands read from standard input, one a line, into taps, button presses and contacts.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs the example from the command line. It sets the save path, builds the scene and runs one
/// frame, then applies each line of standard input until input ends or "quit"; only "wait" advances
/// time, at 60 frames a second.
/// </summary>
public static class Program {
	const string Help = "commands: wait S | tap | play | restart | unlock | video | prize | screenshot | characters-exit | land | hit NAME | show | quit";

	public static void Main(string[] args) {
		// The save path is the first argument or "save", made absolute before Build, so the
		// scripts read the final path.
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
		GameScene.Build();
		Host.Frame(1 / 60f);
		Console.WriteLine("game ready; saved data in " + Application.persistentDataPath);
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Repeated spaces are dropped, so "hit   DropSound" still parses.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			NGUI_Manager.Panel_Gameplay gameplay = NGUI_Manager._instance.gameplay;
			switch (word[0]) {
				case "wait":
					float seconds;
					if (word.Length < 2 || !float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait takes seconds"); break; }
					// Runs round(S × 60) steps, for example "wait 0.5" gives 30 frames. Zero or
					// negative seconds run none.
					for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
						string met = GameScene.Step();
						if (met != null) Console.WriteLine(met);
					}
					break;
				case "tap": Host.Tap(); break;
				case "play": GameLogic._instance.StartGame(); break;
				case "restart": GameLogic._instance.RestartGame(); break;
				// Button commands act only while the button is shown.
				case "unlock": if (Shown(gameplay.CharacterUnlockButton)) gameplay.CharacterUnlockButton.GetComponent<Climax>().MakeClimax(); break;
				case "video": if (Shown(gameplay.VideoEarnButton)) CustomHeyZap.instance.ShowHeyZapRewarededVideoAd(); break;
				case "prize": if (Shown(gameplay.PrizeBtn)) GameLogic._instance.GivePrize(); break;
				case "screenshot": GameLogic._instance.TakeScreenShot(); break;
				case "characters-exit": GameLogic._instance.Character_ForceExit(); break;
				case "land": Console.WriteLine(GameScene.Land()); break;
				case "hit": Console.WriteLine(word.Length < 2 ? "hit takes a name" : GameScene.Hit(word[1])); break;
				case "show": Console.WriteLine(GameScene.Show()); break;
				case "quit": return;
				default: Console.WriteLine(Help); break;
			}
		}
	}

	/// <summary>A button can be pressed only while it is shown.</summary>
	static bool Shown(GameObject button) {
		if (!button.activeInHierarchy) Console.WriteLine(button.name + " is not shown");
		return button.activeInHierarchy;
	}
}
