/*
 * Xunit tests for the game's rules: falling off edges, hitting walls, scoring, pillar widths, row
 * speeds, recycling rows, quality tiers, camera size, end-of-run offers, ads, saved data and the
 * settings reader. Each test starts from TestGame.Launch's restored statics, Random seeded with 1
 * and a fresh save folder. Theories run one setup over a table of inputs and expected outputs.
 * TestGame.Hop and TestGame.Run stand in for a player's timing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {
	static NGUI_Manager UI { get { return TestGame.UI; } }
	/// <summary>
	/// Shorthand for the gameplay panel that most assertions read.
	/// </summary>
	static NGUI_Manager.Panel_Gameplay Play { get { return TestGame.UI.gameplay; } }

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CentrePastAnEdgeKnocksOffAndStopsTheRun(bool left) {
		TestGame.Launch();
		TestGame.StartRun();
		TestGame.Hop((p, x) => {
			Bounds b = p.collider.bounds;
			// For left, the pillar's left edge lies 0.4 to 1.1 units right of the player's centre,
			// so the centre hangs past that edge. For right, the mirror case applies on the
			// pillar's right edge.
			return left ? b.min.x > x + 0.4f && b.min.x < x + 1.1f : b.max.x < x - 0.4f && b.max.x > x - 1.1f;
		});
		Assert.Equal(GameData.CurrentScreen.MainMenu, GameData.currentScreen);
		Assert.Equal(0, Road.GlobalSpeed);
		Assert.Equal(PlayerControll.HigherGravity, Physics.gravity);
		// The sideways push is −800 for a fall past the left edge and 800 for the right edge. A
		// later tap must still count as a jump.
		Assert.Equal(left ? -800 : 800, UI._3d.player.rb.force.x);
		Assert.Equal(0, GameData.currentScore);
		Host.Tap();
		Assert.Equal(1, GameLogic.jumpCount);
	}

	[Fact]
	public void RiderCarriedIntoAWallMeetsItAndTheRunEnds() {
		TestGame.Launch();
		TestGame.StartRun();
		TestGame.Hop();
		string met = null;
		// Steps up to 720 times and stops at the first non-null report from GameScene.Step.
		for (int i = 0; i < 720 && met == null; i++) met = GameScene.Step();
		Assert.Equal("met WallCollider", met);
		Assert.Equal(GameData.CurrentScreen.MainMenu, GameData.currentScreen);
		Assert.Equal(1, GameData.gameover_Count);
	}

	[Theory]
	[InlineData(2, false, 2, "MediumPlatfrom")]
	[InlineData(3, false, 1, "LargePlatfrom")]
	[InlineData(1, true, 6, "SmallPlatfrom")]
	public void LandingScoresByWidthDoubledInAStreak(int width, bool streak, int score, string sound) {
		TestGame.Launch();
		TestGame.StartRun();
		// Set before the hop so that the landing is scored with the streak already on.
		PlayerControll.isbonusStreak = streak;
		// Waits for a pillar in the next row that lies under the player and has the width from the
		// table.
		TestGame.Hop((p, x) => TestGame.Under(p, x) && p.currentscale == width);
		// 12 frames let the score and bonus labels update after landing. From the table, width 2
		// scores 2, width 3 scores 1, and width 1 in a streak scores 6.
		TestGame.Frames(0.2f);
		Assert.Equal(score.ToString(), Play.score.text);
		Assert.Equal("+" + score, Play.bonusIndicator.text);
		Assert.Equal(sound, TestGame.Sound);
	}

	/// <summary>
	/// Checks each window of three entries in a row, i from 0 to Count − 3. For example, {1, 3, 3,
	/// 3} matches v = 3 at i = 1, and a list of two entries never matches.
	/// </summary>
	static bool ThreeAlike(IList<float> s, float v) {
		return Enumerable.Range(0, s.Count - 2).Any(i => s[i] == v && s[i + 1] == v && s[i + 2] == v);
	}

	[Fact]
	public void WidthsNeverThreeNarrowOrWideInARow() {
		TestGame.Launch();
		foreach (Road road in UI._3d.rowObj.SelectMany(r => r.childRoad)) {
			float[] widths = road.childPillar.Select(p => (float)p.currentscale).ToArray();
			// Each road's first pillar must be width 2.
			Assert.Equal(2, widths[0]);
			Assert.False(ThreeAlike(widths, 1) || ThreeAlike(widths, 3), string.Join(",", widths));
		}
	}

	[Fact]
	public void RowSpeedsNeverThreeAlikeAndDirectionsAlternate() {
		TestGame.Launch();
		List<float> speeds = UI._3d.rowObj.Select(r => r.childRoad[0].speed).ToList();
		// After each MoveNewRow, the row that was just moved is read at index (rowprogresscount −
		// 2) mod the row count. Its direction must be −1 on even passes and 1 on odd ones.
		GameLogic.rowprogresscount = 1;
		for (int i = 0; i < 100; i++) {
			GameLogic._instance.MoveNewRow();
			Road road = UI._3d.rowObj[(GameLogic.rowprogresscount - 2) % GameData.Number_OF_Rows].childRoad[0];
			speeds.Add(road.speed);
			Assert.Equal(i % 2 == 0 ? -1 : 1, road.speed_dir);
		}
		// speeds holds the starting rows' speeds followed by the 100 new ones, so runs of three
		// are also checked across the joins.
		Assert.False(Road.Range_speed.Any(v => ThreeAlike(speeds, v)), string.Join(",", speeds));
	}

	[Fact]
	public void EachHopFromTheThirdRecyclesTheRowBehindToTheFront() {
		TestGame.Launch();
		TestGame.StartRun();
		int n = GameData.Number_OF_Rows;
		for (int hop = 1; hop <= 4; hop++) {
			TestGame.Hop();
			TestGame.Frames(0.4f);
			if (hop < 3) continue;
			Assert.Equal(hop - 2, GameLogic.currentRow);
			// From hop 3 on, Rows[hop − 3] moves 12 beyond the last row. For example, with n = 7,
			// hop 3 puts Rows[0] at 16 − 72 − 12 = −68 and hop 4 puts Rows[1] at −80.
			Assert.Equal(16 - 12 * (n - 1) - 12 * (hop - 2), UI._3d.Rows[hop - 3].transform.localPosition.z, 3);
		}
		// Rows[2] has not moved yet, so it stays at its starting spot, 2 × 12 units from 16, which
		// gives −8.
		Assert.Equal(16 - 12 * 2, UI._3d.Rows[2].transform.localPosition.z, 3);
	}

	[Theory]
	[InlineData(480, 800, 4, 2000, 1, 13, "My_Level3", 5)]
	[InlineData(720, 1280, 4, 1000, 1, 10, "My_Level1", 7)]
	[InlineData(1080, 1920, 3, 1000, 1, 8, "Simple", 7)]
	[InlineData(1440, 2560, 2, 4000, 1, 13, "My_Level3", 5)]
	[InlineData(1440, 2560, 8, 4000, 0, 13, "My_Level3", 5)]
	public void QualityTierFromScreenDeviceAndChoice(int w, int h, int cores, int memory, int graphics, int level, string preset, int rows) {
		TestGame.Launch();
		Screen.width = w;
		Screen.height = h;
		SystemInfo.processorCount = cores;
		SystemInfo.systemMemorySize = memory;
		GameData.GraphicsSetting = graphics;
		GameLogic._instance.SetAndroidQuality();
		Assert.Equal(level, GameData.CustomQualityLevel);
		Assert.Equal(preset, QualitySettings.names[QualitySettings.GetQualityLevel()]);
		Assert.Equal(rows, GameData.Number_OF_Rows);
		// Rows[5] is active only when 7 rows are in use. For example, at 1440×2560 a graphics
		// choice of 0 with eight cores lands on the same tier as two cores with a choice of 1.
		Assert.Equal(rows == 7, UI._3d.Rows[5].gameObject.activeSelf);
	}

	[Theory]
	[InlineData(0, 31.68, 36)]
	[InlineData(1, 39.52, 42.45)]
	public void CameraSizeByAspectAndZoom(int zoom, double size, double wall) {
		TestGame.Launch();
		Screen.width = 1536;
		Screen.height = 2048;
		GameData.Set_DeviceZoom = zoom;
		GameLogic._instance.SetData();
		Assert.Equal(size, Play.Maincam.orthographicSize, 2);
		Assert.Equal(wall, UI._3d.WallCollider1.transform.localPosition.x, 2);
		Assert.Equal(-wall, UI._3d.WallCollider2.transform.localPosition.x, 2);
	}

	static string[] Offers() {
		// Lists the names of the offer buttons that are shown, in a fixed order, so each assertion
		// sees exactly which offers are up.
		return new[] { Play.VideoEarnButton, Play.RewardButton, Play.CharacterUnlockButton, Play.PrizeBtn, Play.PrizeEarnBtn }.Where(b => b.activeSelf).Select(b => b.name).ToArray();
	}

	[Fact]
	public void ExtraOfferOrderIsVideoThenUnlockThenPrize() {
		TestGame.Launch();
		// With two videos allowed and 150 coins, the first run offers the unlock and the second
		// offers the video. With no coins, the third run offers the prize, labelled +50.
		GameData.ADVideoCount = 2;
		GameData.coinCount = 150;
		TestGame.Run();
		Assert.Equal(new[] { "CharacterUnlockButton" }, Offers());
		TestGame.Run();
		Assert.Equal(new[] { "VideoEarnButton" }, Offers());
		GameData.coinCount = 0;
		TestGame.Run();
		Assert.Equal(new[] { "PrizeBtn" }, Offers());
		Assert.Equal("+50", Play.gift_Rewardlbl1.text);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void InterstitialByGameOverCountOrPlayTime(int method) {
		TestGame.Launch();
		GameData.ADMethod = method;
		// Method 0 counts game overs against ADCount 2. Method 1 sets the count out of reach at 99
		// so that only the 2 s ADSeconds limit can trigger. Either way one ad shows on the second
		// run, and both counters go back to 0.
		GameData.ADCount = method == 0 ? 2 : 99;
		GameData.ADSeconds = 2;
		TestGame.Run(1);
		Assert.Equal(0, HeyzapAds.interstitialsShown);
		TestGame.Run(method == 0 ? 0.6f : 2.5f);
		Assert.Equal(1, HeyzapAds.interstitialsShown);
		Assert.Equal(0, GameData.Counter_AD);
		Assert.Equal(0, GameData.ADTimer);
	}

	[Fact]
	public void PremiumGetsNoInterstitialBannerOrPromotion() {
		TestGame.Launch();
		GameData.Ach_Premium = 1;
		// Relaunch saves premium and loads it again. The interstitial is still fetched but never
		// shown, and the remove-ads button and promotion stay off.
		TestGame.Relaunch();
		GameData.ADCount = 1;
		TestGame.Run();
		Assert.True(HZInterstitialAd.isAvailable("default"));
		Assert.Equal(0, HeyzapAds.interstitialsShown);
		Assert.Equal(0, HeyzapAds.bannersShown);
		Assert.False(UI.setting.RemoveAd.activeSelf);
		Assert.Equal(0, Host.Find("Bridges").GetComponent<AndroidBridge>().Loadpromotion());
	}

	[Fact]
	public void SavedScoreAndCoinsCarryOffsetThreeAndClearResetsAll() {
		TestGame.Launch();
		GameData.normalHighScore = 10;
		GameData.coinCount = 7;
		GameData.MusicSetting = 0;
		GameData.Ach_Premium = 1;
		TestGame.Relaunch();
		// Stored values are offset by 3: the high score of 10 is saved as 13 and the 7 coins as
		// 10, while the labels show the real values.
		Assert.Equal(13, EncryptedPlayerPrefs.GetInt("normalHighScore", 0));
		Assert.Equal(10, EncryptedPlayerPrefs.GetInt("coinCount", 0));
		Assert.Equal("10", UI.gameover.HighScore.text);
		Assert.Equal("7", Play.coin.text);
		GameData.Clear_Achievement_Data();
		// Relaunches on the same save folder after clearing, so every value must come back as its
		// default.
		TestGame.Launch(TestGame.SaveDir);
		Assert.Equal("0", UI.gameover.HighScore.text);
		Assert.Equal("0", Play.coin.text);
		Assert.True(UI.setting.MusicOn.activeSelf);
		Assert.Equal(0, GameData.Ach_Premium);
		Assert.True(UI.setting.RemoveAd.activeSelf);
	}

	[Fact]
	public void SettingsReaderSkipsUnknownLines() {
		// Entries are triples of key, description and value. The reader must step past the lone "#
		// remote" and "Unknown" lines and the unknown Colour entry, and still pair ADCount with 3
		// and Set_RewardPoint with 33.
		TestGame.Launch(settingsFile: TestGame.SettingsFile("# remote", "Colour", "what", "blue", "ADCount", "count", "3", "Unknown", "Set_RewardPoint", "coins", "33"));
		Assert.Equal(3, GameData.ADCount);
		Assert.Equal(3, PlayerPrefs.GetInt("ADCount"));
		Assert.Equal("+33", Play.earn_Rewardlbl1.text);
		Assert.Equal(0, Host.errors);
	}
}
