/*
 * Xunit tests that each start from TestGame.Launch, which puts static fields back, seeds Random
 * with 1 and gives a new save folder, then drive the game with Host taps, frames and messages and
 * check the static and scene state that results. Most tests run a fixed number of 1/60 s frames
 * and then assert on values that the game's own Update and message handlers produced.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MendTests {
	/// <summary>
	/// Shorthand for the scene's NGUI_Manager instance that the tests read through TestGame.
	/// </summary>
	static NGUI_Manager UI { get { return TestGame.UI; } }

	[Fact]
	public void TapRightAfterStartGameJumps() {
		TestGame.Launch();
		GameLogic._instance.StartGame();
		// No frames run between StartGame and these checks, so the jump must be open straight away
		// and a single tap must use it up.
		Assert.True(PlayerControll.isJumpAvailable);
		Host.Tap();
		Assert.Equal(1, GameLogic.jumpCount);
		Assert.False(PlayerControll.isJumpAvailable);
	}

	[Fact]
	public void HotspotColourBlendsIntoTheNextWithoutJumps() {
		TestGame.Launch();
		Material hot = UI._3d.hotspotMat;
		Color prev = hot.color;
		float most = 0;
		// 120 frames of 1/60 s make two seconds; most keeps the largest change in any one channel
		// between two frames in a row.
		for (int i = 0; i < 120; i++) {
			Host.Frame(1 / 60f);
			Color c = hot.color;
			most = Math.Max(most, new[] { c.r - prev.r, c.g - prev.g, c.b - prev.b }.Max(Math.Abs));
			prev = c;
		}
		// The lower bound shows the colour really moves, and the upper bound shows that no frame
		// jumps more than 0.035 in a channel.
		Assert.InRange(most, 0.01f, 0.035f);
	}

	[Fact]
	public void PremiumGetsNoBannerEvenWithBannersOn() {
		TestGame.Launch();
		GameData.Ach_Premium = 1;
		GameData.ADBanner = 1;
		CustomHeyZap.instance.ShowHeyZapBanner();
		Assert.Equal(0, HeyzapAds.bannersShown);
	}

	[Fact]
	public void CamFollowUnderOffsetParentStepsLayersOnlyByItsOwnMotion() {
		TestGame.Launch();
		GameObject rig = new GameObject("Rig"), target = new GameObject("Target"), cam = new GameObject("RigCamera");
		rig.transform.localPosition = new Vector3(0, 0, 100);
		target.transform.localPosition = new Vector3(0, 0, 50);
		// The camera stays inactive until Player and ZFollow are set, so the component's Awake and
		// OnEnable see the target on activation.
		cam.SetActive(false);
		cam.transform.parent = rig.transform;
		cam.transform.localPosition = new Vector3(0, 0, -20);
		CamFollow follow = cam.AddComponent<CamFollow>();
		follow.Player = target.transform;
		follow.ZFollow = true;
		cam.SetActive(true);
		Transform layer = UI._3d.Par_set1.transform;
		float x = layer.position.x;
		// The camera's world z is 80 (100 − 20) against the target's 50, yet 30 frames with no
		// target motion must leave the layer's x unchanged.
		TestGame.Frames(0.5f);
		Assert.Equal(x, layer.position.x);
		target.transform.localPosition += new Vector3(0, 0, 1);
		TestGame.Frames(1);
		// After the target moves 1 unit, the camera's local z must move by 0.1 to 1 from −20. With
		// PrevZ = −19.5, the layer must sit at x + 2 × 0.5 = x + 1, checked to 4 decimals.
		Assert.InRange(follow.PrevZ, -19.9f, -19f);
		Assert.Equal(x + 2 * (follow.PrevZ + 20), layer.position.x, 4);
	}

	[Fact]
	public void VertUpdateStartFillsShapeColours() {
		TestGame.Launch();
		Assert.Equal(4, vertUpdate.shapeColors.Length);
		// Host.errors staying 0 also shows that vertUpdate's start code logged nothing while it
		// filled the array.
		Assert.Equal((Color)new Color32(83, 226, 104, 255), vertUpdate.shapeColors[3]);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void ChangeResolutionMessageScalesLabelAndFont() {
		TestGame.Launch();
		GameObject label = Host.Find("ResolutionLabel");
		// With argument 1 the label doubles on every axis. The tween's target is 1.2 times that
		// scale in x and y but keeps z at 2.
		label.SendMessage("ChangeResolution", 1);
		Assert.Equal(new Vector3(2, 2, 2), label.transform.localScale);
		Assert.Equal(12, label.GetComponent<UILabel>().fontSize);
		Assert.Equal(new Vector3(2.4f, 2.4f, 2), label.GetComponent<TweenScale>().to);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void QualityOutsideFourToSixPutsRenderScaleBack() {
		TestGame.Launch();
		// Collects every pillar's sibling Render across all rows and roads, plus the static base's
		// Render, so the scale check covers each one.
		Transform[] renders = UI._3d.rowObj.SelectMany(r => r.childRoad).SelectMany(r => r.childPillar).Select(p => p.transform.parent.FindChild("Render"))
			.Concat(new[] { Host.Find("StaticBase").transform.FindChild("Render") }).ToArray();
		// With two cores held fixed, a lowest cap of 4 gives a y scale of 2 and a cap of 13 gives
		// 3.
		SystemInfo.processorCount = 2;
		GameData.android_LowestCap = 4;
		GameLogic._instance.SetAndroidQuality();
		Assert.All(renders, r => Assert.Equal(new Vector3(3.5f, 2, 5), r.localScale));
		GameData.android_LowestCap = 13;
		GameLogic._instance.SetAndroidQuality();
		Assert.All(renders, r => Assert.Equal(new Vector3(3.5f, 3, 5), r.localScale));
		// One render's parent is destroyed, and a frame runs so the destroy takes effect. A later
		// call must leave that render at y 3 and log no error.
		UnityEngine.Object.Destroy(renders[0].parent.gameObject);
		Host.Frame(1 / 60f);
		GameData.android_LowestCap = 4;
		GameLogic._instance.SetAndroidQuality();
		Assert.Equal(new Vector3(3.5f, 3, 5), renders[0].localScale);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void GameOverFetchesAnInterstitial() {
		TestGame.Launch();
		Assert.False(HZInterstitialAd.isAvailable("default"));
		TestGame.Run();
		Assert.True(HZInterstitialAd.isAvailable("default"));
	}

	[Fact]
	public void RestartIgnoredWithinSixTenthsAfterGameOver() {
		TestGame.Launch();
		GameLogic._instance.StartGame();
		// That is 0.6 s of play, then game over, then 0.5 s; a restart at this point must be
		// ignored and the game must stay on the main menu.
		TestGame.Frames(0.6f);
		GameScene.Hit("gameoverCol");
		TestGame.Frames(0.5f);
		GameLogic._instance.RestartGame();
		Assert.False(GameData.isStarted);
		Assert.Equal(GameData.CurrentScreen.MainMenu, GameData.currentScreen);
	}

	[Fact]
	public void ShootingStarStartsFromADrawnX() {
		TestGame.Launch();
		UI.optimization.ParticleSetup.SetActive(true);
		Host.Frame(1 / 60f);
		GameObject star = Host.Find("StarFireStar");
		TweenPosition tp = star.GetComponent<TweenPosition>();
		// Sends fireStar 60 times and keeps each tween's start x. More than one distinct value
		// between −200 and −192 shows the start is drawn from the seeded Random.
		float[] xs = Enumerable.Range(0, 60).Select(i => { star.SendMessage("fireStar"); return tp.from.x; }).ToArray();
		Assert.True(xs.Where(x => x >= -200 && x <= -192).Distinct().Count() > 1);
	}

	[Fact]
	public void NoDropSoundAfterAWallTurnedThePlayersColliderOff() {
		TestGame.Launch();
		TestGame.StartRun();
		GameScene.Hit("WallCollider");
		// Remembers the last clip played after the wall hit, so a sound from the later DropSound
		// trigger would change it.
		string sound = TestGame.Sound;
		GameScene.Hit("DropSound");
		Assert.Equal(sound, TestGame.Sound);
	}
}
