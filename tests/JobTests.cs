using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {
	/// <summary>
	/// Short names for the UI tree that TestGame.Launch builds, so the asserts stay readable.
	/// </summary>
	static NGUI_Manager UI { get { return TestGame.UI; } }
	static NGUI_Manager.Panel_Gameplay Play { get { return TestGame.UI.gameplay; } }

	[Fact]
	public void LaunchAppliesRemoteSettingsAndRandomisesRows() {
		string file = TestGame.SettingsFile("Set_RewardPoint", "coins", "35", "Set_PrizePoint", "coins", "9");
		TestGame.Launch(settingsFile: file);
		// The fetched remote settings must be saved byte for byte as Settings.txt in the save
		// folder.
		Assert.Equal(File.ReadAllText(file), File.ReadAllText(Path.Combine(TestGame.SaveDir, "Settings.txt")));
		Assert.Equal("+35", Play.earn_Rewardlbl1.text);
		Assert.Equal("+35", Play.earn_Rewardlbl2.text);
		Assert.Equal("+9", Play.gift_Rewardlbl1.text);
		Assert.Equal("0", UI.gameover.HighScore.text);
		Assert.Equal("0", Play.coin.text);
		Assert.True(UI.setting.MusicOn.activeSelf);
		Assert.True(HeyzapAds.started);
		// Every pillar in every row must use one of the shared pillar materials, whichever one was
		// picked at random.
		Assert.All(UI._3d.rowObj.SelectMany(r => r.childRoad).SelectMany(r => r.childPillar), p => Assert.Contains(p.tb.renderer.material, UI._3d.PillarMaterial));
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void StartGameBeginsARun() {
		TestGame.Launch();
		TestGame.StartRun();
		Assert.Equal(GameData.CurrentScreen.GamePlay, GameData.currentScreen);
		Assert.True(GameData.isStarted);
		Assert.Equal("Tap to jump", Play.score.text);
		// The camera base starts 16 units behind the first row, compared to 3 decimal places.
		Assert.Equal(UI._3d.rowObj[0].transform.localPosition.z - 16, UI._3d.staticBase.transform.localPosition.z, 3);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void FirstJumpMovesCameraBaseAndShowsSlider() {
		TestGame.Launch();
		TestGame.StartRun();
		float z = UI._3d.staticBase.transform.localPosition.z;
		Host.Tap();
		// One tap sets the base's tween target 70 units ahead; the move itself is not waited for.
		Assert.Equal(z + 70, UI._3d.staticBase.to.z, 3);
		Assert.False(Play.bonusSlider.gameObject.activeSelf);
		// The bonus slider stays hidden until about 0.6 seconds of frames have run.
		TestGame.Frames(0.6f);
		Assert.True(Play.bonusSlider.gameObject.activeSelf);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void LandingOnNarrowPillarScoresThree() {
		TestGame.Launch();
		TestGame.StartRun();
		// Picks the pillar under the landing point whose currentscale is 1, the narrow one.
		// Landing there must give 3 points, the small-platform sound and a GlobalFactor of 0.79.
		TestGame.Hop((p, x) => TestGame.Under(p, x) && p.currentscale == 1);
		TestGame.Frames(0.2f);
		Assert.Equal("3", Play.score.text);
		Assert.Equal("+3", Play.bonusIndicator.text);
		Assert.Equal("SmallPlatfrom", TestGame.Sound);
		Assert.Equal(0.79, Road.GlobalFactor, 3);
		TestGame.Hop();
		// Later hops must land on the next rows in order, with RowIndex 2 and then 3.
		Assert.Equal(2, UI._3d.player.currentPill.RowIndex);
		TestGame.Hop();
		Assert.Equal(3, UI._3d.player.currentPill.RowIndex);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void MissEndsRunAndBestSurvivesRelaunch() {
		TestGame.Launch();
		TestGame.StartRun();
		TestGame.Hop();
		// The score is captured before the miss, because game over must copy it into the best
		// label.
		string score = GameData.currentScore.ToString();
		// Miss reports the colliders the player fell through, in order. The drop trigger must come
		// before the game-over collider.
		Assert.Equal("fell into DropSound, then onto gameoverCol", TestGame.Miss());
		Assert.Equal(GameData.CurrentScreen.MainMenu, GameData.currentScreen);
		Assert.Equal(1, GameData.gameover_Count);
		Assert.Equal(score, UI.gameover.HighScore.text);
		Assert.Equal(0, Host.errors);
		// Relaunching on the same save folder must read the best score back from disk.
		TestGame.Launch(TestGame.SaveDir);
		Assert.Equal(score, UI.gameover.HighScore.text);
	}

	[Fact]
	public void StreakRunsSixSecondsOfPlay() {
		TestGame.Launch();
		TestGame.StartRun();
		// At most 40 hops, so a streak that never starts fails the test instead of looping
		// forever.
		for (int i = 0; i < 40 && !PlayerControll.isbonusStreak; i++) TestGame.Hop();
		Assert.True(PlayerControll.isbonusStreak);
		TestGame.Frames(0.2f);
		Assert.True(Play._2xlabel.activeSelf);
		Assert.True(UI._3d.StarParticleTrail.activeSelf);
		Assert.NotNull(GameScene.Player.GetComponent<iTween>());
		// After 0.2 + 5.7 = 5.9 seconds the 2x label is still shown. Another 0.2 seconds (6.1 in
		// all) must end the streak, which pins its length to six seconds.
		TestGame.Frames(5.7f);
		Assert.True(Play._2xlabel.activeSelf);
		TestGame.Frames(0.2f);
		Assert.False(Play._2xlabel.activeSelf);
		Assert.False(PlayerControll.isbonusStreak);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void CoinOnPillarPaysOne() {
		TestGame.Launch();
		TestGame.StartRun();
		Pillar p = TestGame.Hop((q, x) => TestGame.Under(q, x) && q.obj_BonusSmall.activeSelf);
		Assert.Equal("1", Play.coin.text);
		Assert.False(p.obj_BonusSmall.activeSelf);
		Assert.Equal(50, UI._3d.coinParticle.emitted);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void RestartResetsWorldAndPlaysAgain() {
		TestGame.Launch();
		TestGame.Run();
		bonusSmall[] coins = UnityEngine.Object.FindObjectsOfType<bonusSmall>();
		Vector3 reset = new Vector3(0.2f, 0.02f, 0.4f);
		// At least one coin must have changed scale during the run. Otherwise the reset check
		// below would pass without restart doing anything.
		Assert.Contains(coins, c => c.transform.localScale != reset);
		BG_Shapes layer = UI._3d.set1;
		Vector3 layerAt = layer.transform.localPosition;
		// Shifts one background layer and turns particles on, so restart has something to undo.
		layer.PefromOffset(5);
		UI.optimization.ParticleSetup.SetActive(true);
		Host.Frame(1 / 60f);
		Transform gone = Host.Find("StarBig").transform;
		// A destroyed object's last position is kept. Restart must not move it or fail on it.
		UnityEngine.Object.Destroy(gone.gameObject);
		Host.Frame(1 / 60f);
		Vector3 goneAt = gone.localPosition;
		GameLogic._instance.RestartGame();
		Assert.True(GameData.isStarted);
		Assert.All(coins, c => Assert.Equal(reset, c.transform.localScale));
		Assert.Equal(layerAt, layer.transform.localPosition);
		Assert.Equal(goneAt, gone.localPosition);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void UnlockSpendsPriceAndShowsNewCharacter() {
		TestGame.Launch();
		// With 150 coins, buying the character must leave 50 on the label.
		GameData.coinCount = 150;
		TestGame.Run();
		GameObject button = Play.CharacterUnlockButton;
		TestGame.Press(button, button.GetComponent<Climax>().MakeClimax);
		Assert.Equal("50", Play.coin.text);
		Assert.Equal(53, EncryptedPlayerPrefs.GetInt("coinCount", 0));
		// The unlock animation runs 2.4 seconds before exactly one preview character is shown.
		TestGame.Frames(2.4f);
		GameObject[] characters = UI.previewCharacters.characters;
		GameObject shown = Assert.Single(characters, c => c.activeSelf);
		// The shown character's index in the preview list must be the one saved as unlocked.
		Assert.Equal(1, PlayerPrefs.GetInt("Char_Unlocked_" + Array.IndexOf(characters, shown)));
		Assert.True(UI.previewCharacters.window.activeSelf);
		Assert.False(button.activeSelf);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void FirstGiftPaysSurprisePointLaterTheShownPrice() {
		TestGame.Launch();
		TestGame.Run();
		TestGame.Run();
		// The first gift shows the surprise amount, +50, whatever the settings price is.
		Assert.Equal("+50", Play.gift_Rewardlbl1.text);
		TestGame.Press(Play.PrizeBtn, GameLogic._instance.GivePrize);
		Assert.Equal("50", Play.coin.text);
		Assert.Equal(53, EncryptedPlayerPrefs.GetInt("coinCount", 0));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("SurPrizeGift", 0));
		// Marks the surprise gift as spent, so the next gift label shows the normal price.
		GameData.Set_PrizeCount = 1;
		TestGame.Run();
		int price = int.Parse(Play.gift_Rewardlbl1.text.TrimStart('+'));
		TestGame.Press(Play.PrizeBtn, GameLogic._instance.GivePrize);
		// The second gift adds the shown price to the 50 already held; with a price of 9 the label
		// reads 59.
		Assert.Equal((50 + price).ToString(), Play.coin.text);
		Assert.True(Play.PrizeEarnBtn.activeSelf);
		Assert.Equal(0, Host.errors);
	}

	[Theory]
	[InlineData(true, "20")]
	[InlineData(false, "0")]
	public void RewardedVideoPaysOnlyWhenCompleted(bool complete, string coins) {
		TestGame.Launch();
		GameData.ADVideoCount = 1;
		TestGame.Run();
		// In the incomplete case no coins may be paid and the reward button stays hidden. In both
		// cases the music must be playing again afterwards.
		if (!complete) HeyzapAds.MakeNextRewardedIncomplete();
		TestGame.Press(Play.VideoEarnButton, CustomHeyZap.instance.ShowHeyZapRewarededVideoAd);
		Assert.Equal(1, HeyzapAds.rewardedShown);
		Assert.Equal(coins, Play.coin.text);
		Assert.Equal(complete, Play.RewardButton.activeSelf);
		Assert.False(Play.VideoEarnButton.activeSelf);
		Assert.True(AudioManager._instance.music_AudioSource.isPlaying);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void InterstitialAtGameOverThenMenuComesIn() {
		TestGame.Launch();
		// With ADCount 1, the first game over shows an interstitial.
		GameData.ADCount = 1;
		TestGame.StartRun();
		GameScene.Hit("gameoverCol");
		TestGame.Frames(0.05f);
		Assert.Equal(1, HeyzapAds.interstitialsShown);
		GameObject menu = UI.iTweenObj.gameplay_MainMenu;
		// At 0.05 seconds the menu has no tween yet. After 1.2 more seconds it must have come to
		// rest at y = -330.
		Assert.Null(menu.GetComponent<iTween>());
		TestGame.Frames(1.2f);
		Assert.Equal(new Vector3(0, -330, 0), menu.transform.localPosition);
		Assert.Equal(0, Host.errors);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void BannerOnFirstGameOverOnly(int adBanner) {
		TestGame.Launch();
		GameData.ADBanner = adBanner;
		// Two game overs, yet the banner count equals ADBanner, so it shows at most once, on the
		// first.
		TestGame.Run();
		TestGame.Run();
		Assert.Equal(adBanner, HeyzapAds.bannersShown);
		Assert.Equal(adBanner == 1, CustomHeyZap.isBannerLoaded);
	}

	[Fact]
	public void SavedSoundGraphicsChoicesApplyOnLaunch() {
		TestGame.Launch();
		// Turns music, sound and graphics off, then relaunches so the saved zeros are read back.
		GameData.MusicSetting = GameData.SoundSetting = GameData.GraphicsSetting = 0;
		TestGame.Relaunch();
		Assert.False(UI.setting.MusicOn.activeSelf);
		Assert.True(UI.setting.MusicOff.activeSelf);
		Assert.False(UI.setting.soundOn.activeSelf);
		Assert.True(UI.setting.soundOff.activeSelf);
		Assert.True(AudioManager._instance.music_AudioSource.mute);
		Assert.True(AudioManager._instance.effect_AudioSource.mute);
		Assert.True(UI.optimization.GQ_LowCheckmark.activeSelf);
		Assert.False(UI.optimization.GQ_DefaultCheckmark.activeSelf);
		Assert.True(UI.setting.RemoveAd.activeSelf);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void StrongDeviceGetsTierEightWithSevenRows() {
		TestGame.Launch();
		// Screen 1440x2560, 8 cores and 4000 MB of memory must give quality tier 8. That tier
		// means cheaper shaders, particles on, the quality button hidden and 7 rows.
		Screen.width = 1440;
		Screen.height = 2560;
		SystemInfo.processorCount = 8;
		SystemInfo.systemMemorySize = 4000;
		GameLogic._instance.SetAndroidQuality();
		NGUI_Manager.Panel_3D d = UI._3d;
		Assert.Equal(8, GameData.CustomQualityLevel);
		Assert.Equal("Simple", QualitySettings.names[QualitySettings.GetQualityLevel()]);
		Assert.All(d.PillarMaterial, m => Assert.Equal("Diffuse", m.shader.name));
		Assert.Equal("Unlit/Colored", d.CubeRenderMaterial.shader.name);
		Assert.True(UI.optimization.ParticleSetup.activeSelf);
		Assert.All(UI.optimization.AndroidSetMinus, g => Assert.False(g.activeSelf));
		Assert.False(UI.optimization.GraphicsQualityButton.activeSelf);
		Assert.Equal(7, GameData.Number_OF_Rows);
		// Rows[6] is the seventh row, the last one enabled by the seven-row setting.
		Assert.True(d.Rows[6].gameObject.activeSelf);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void ScreenshotWritesPngAndCustomCapturesCallBack() {
		TestGame.Launch();
		int calls = 0;
		ScreenShot.customcharacterreadComplete = () => calls += 1;
		ScreenShot.customreadComplete = () => calls += 10;
		ScreenShot.isCustomCharacterRead = ScreenShot.isCustomRead = true;
		GameLogic._instance.TakeScreenShot();
		Host.Frame(1 / 60f);
		// The file name holds the default screen height, 1920.
		byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "1920Screenshot2.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		// A PNG has an 8-byte signature, a 4-byte length and "IHDR", so the big-endian width sits
		// at bytes 16 to 19. Bytes 18 and 19 hold 1080, the screen width.
		Assert.Equal(1080, png[18] << 8 | png[19]);
		// 11 = 1 + 10, so each custom callback ran exactly once.
		Assert.Equal(11, calls);
		Assert.Equal(1152, ScreenShot.customCharacterTexture2d.height);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void CharactersExitReturnsToMenu() {
		TestGame.Launch();
		UI.characters.characterWindow.SetActive(true);
		GameData.currentScreen = GameData.CurrentScreen.Character;
		// Leaving the character screen must close its window and return to the main menu.
		GameLogic._instance.Character_ForceExit();
		Assert.False(UI.characters.characterWindow.activeSelf);
		Assert.Equal(GameData.CurrentScreen.MainMenu, GameData.currentScreen);
	}

	[Fact]
	public void MenuTintsFollowHotspotAndBestLabelsAfterNewBest() {
		TestGame.Launch();
		TestGame.Frames(0.3f);
		// After 0.3 seconds on the menu, the hotspot colour must have moved off white, and the
		// coin and cube sprites must match it.
		Color hot = UI._3d.hotspotMat.color;
		Assert.NotEqual(Color.white, hot);
		Assert.Equal(hot, Play.coinSprite1_TopRight.color);
		Assert.Equal(hot, UI.characters.cubeSprite.color);
		Assert.Equal(Color.white, UI.gameover.HighScore.color);
		TestGame.StartRun();
		TestGame.Hop();
		GameScene.Hit("gameoverCol");
		TestGame.Frames(0.5f);
		// A new best tints the best-score labels; before any best they stay white.
		Assert.NotEqual(Color.white, UI.gameover.HighScore.color);
		Assert.Equal(UI.gameover.HighScore.color, UI.gameover.bestscore_Label.color);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void RoadsScrollAndWrapMoonOrbitsShakeRestores() {
		TestGame.Launch();
		Road road = UI._3d.rowObj[0].childRoad[0];
		float x = road.transform.localPosition.x;
		TestGame.Frames(1);
		// Over one second of frames the road must move left by 0.75 times its speed, to 2 decimal
		// places.
		Assert.Equal(x - road.speed * 0.75f, road.transform.localPosition.x, 2);
		road.transform.localPosition = new Vector3(-230, 0, 0);
		Host.Frame(1 / 60f);
		// A road pushed past the left end at -230 must wrap to between 78 and 79 after one frame.
		Assert.InRange(road.transform.localPosition.x, 78, 79);
		Vector3 moon = Host.Find("Moon").transform.localPosition;
		// The moon must lie on an ellipse around (0, 1) with half-axes 5 in x and 10 in y; for
		// example (5, 1) gives 1 + 0 = 1.
		Assert.Equal(1, Math.Pow(moon.x / 5, 2) + Math.Pow((moon.y - 1) / 10, 2), 4);
		ShakeEffect shake = Play.Maincam.GetComponent<ShakeEffect>();
		Quaternion before = shake.transform.localRotation;
		shake.Shake();
		Host.Frame(1 / 60f);
		Assert.NotEqual(before, shake.transform.localRotation);
		TestGame.Frames(1);
		// The shake must change the rotation within one frame and restore it exactly within one
		// second.
		Assert.Equal(before, shake.transform.localRotation);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void GradientFillVertexColoursAndColourClamp() {
		TestGame.Launch();
		BetterList<Vector3> verts = new BetterList<Vector3>();
		BetterList<Color32> cols = new BetterList<Color32>();
		Host.Find("Gradient").GetComponent<Gradient_UI_Texture>().OnFill(verts, new BetterList<Vector2>(), cols);
		Assert.Equal(4, verts.size);
		// Four vertices in two pairs; each pair shares one colour, the first pair 12,30,58 and the
		// second 26,37,48.
		Assert.Equal(new byte[] { 12, 30, 58, 12, 30, 58, 26, 37, 48, 26, 37, 48 }, cols.ToArray().SelectMany(c => new[] { c.r, c.g, c.b }));
		vertUpdate v = Host.Find("VertexColoured").GetComponent<vertUpdate>();
		v.newColor = new Color(1, 0, 0);
		Host.Frame(1 / 60f);
		Color[] colors = v.GetComponent<MeshFilter>().mesh.colors;
		// One frame after newColor is set, all 8 mesh vertex colours must equal it.
		Assert.Equal(8, colors.Length);
		Assert.All(colors, c => Assert.Equal(new Color(1, 0, 0), c));
		Color32 lit = RDGlobal.Color_DarkenLight(new Color32(200, 100, 50, 10), 1.5f);
		// Each channel is scaled by 1.5 and clamped: 200 gives 300, clamped to 255; 100 gives 150
		// and 50 gives 75. Alpha comes out 255, not 10.
		Assert.Equal(new byte[] { 255, 150, 75, 255 }, new[] { lit.r, lit.g, lit.b, lit.a });
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void EdgeEditorAddsOneCoinPieceToEveryPillar() {
		TestGame.Launch();
		Edgepillareditor editor = Host.Find("Edgepillareditor").GetComponent<Edgepillareditor>();
		editor.doACtion = true;
		Host.Frame(1 / 60f);
		// The editor clears its flag after one pass, so it runs only once.
		Assert.False(editor.doACtion);
		Pillar[] pillars = UnityEngine.Object.FindObjectsOfType<Pillar>();
		Assert.NotEmpty(pillars);
		Assert.All(pillars, p => {
			Transform t = p.transform, piece = t.GetChild(t.childCount - 1);
			// Each pillar must then hold exactly two "Bonussmall" children, and the last child is
			// the new piece.
			Assert.Equal(2, Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).name == "Bonussmall"));
			// The piece's x scale is 0.2 * 1.5 divided by the grandparent's x scale, to 4 places.
			// A grandparent scale of 2 gives 0.15.
			Assert.Equal(0.2f * 1.5f / t.parent.parent.localScale.x, piece.localScale.x, 4);
		});
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void PlatformBridgesAnswerThroughDeviceStandIn() {
		TestGame.Launch();
		AndroidBridge android = Host.Find("Bridges").GetComponent<AndroidBridge>();
		// With no device behind them, the bridge calls must return empty answers: 0, null and an
		// empty string.
		Assert.Equal(0, android.Loadpromotion());
		Assert.Null(android.getImageListOriginal());
		Assert.Equal("", iOSBridge.HelloWorldString());
		Assert.Equal(0, Host.errors);
	}
}
