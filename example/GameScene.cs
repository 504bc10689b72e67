// The host's part: builds the scene the game's scripts expect, as a Unity scene file would hold it
// (blank placeholders stand for art and sound), and turns the example's commands into contacts.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds in code the object tree that the game's scripts reach through NGUI_Manager and its
/// panels, and then turns commands into contacts through the host. Build fixes the screen size and
/// quality names, then hands Create to Host.BuildScene, which wires every field the scripts read;
/// any field Create skips stays null. Land, Step and Hit compare collider bounds in x only and post
/// Host.Contact calls. Step also keeps the wall it last overlapped in wallMet, so each entry into a
/// wall gives one contact. NextRow and Show read GameLogic, GameData and the player's current
/// pillar to report state, and the constants fix the row grid that Create lays out and NextRow
/// indexes.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Each of the RowCount rows holds RoadsPerRow roads of PillarsPerRoad pillars, 7 × 2 × 11 =
	/// 154 pillars in all. RoadSpan equals 11 × 14, so Road0's pillars at x 0..140 and Road1's at
	/// −154..−14 keep one even 14-unit spacing.
	/// </summary>
	public const int RowCount = 7, RoadsPerRow = 2, PillarsPerRoad = 11;
	public const float PillarSpacing = 14, RoadSpan = 154;

	/// <summary>
	/// Create sets these, and Land, Step, Hit and Show read them, so they are null until Build has
	/// run.
	/// </summary>
	public static GameObject Player, DropSound, GameoverCol, Walls;

	/// <summary>Sets the host values and builds the scene; Awake runs once it is all there.</summary>
	public static void Build() {
		// A portrait size of 1080 × 1920 is set before the scene exists, so any script that reads
		// the screen in Awake sees it.
		Screen.width = 1080;
		Screen.height = 1920;
		// Show looks up the active level's name in this array through
		// QualitySettings.GetQualityLevel.
		QualitySettings.names = new[] { "Simple", "My_Level1", "My_Level2", "My_Level3", "My_Level4" };
		Host.BuildScene(Create);
	}

	/// <summary>
	/// A null parent puts the object at the scene root. Objects passed active = false stay hidden
	/// until the game shows them.
	/// </summary>
	static GameObject Obj(string name, Transform parent, Vector3 localPosition, bool active = true) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = localPosition;
		g.SetActive(active);
		return g;
	}
	static GameObject Obj(string name, Transform parent) { return Obj(name, parent, Vector3.zero); }
	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }
	/// <summary>
	/// Each tweener is disabled at once, so none plays until the game enables or plays it.
	/// </summary>
	static T Tween<T>(GameObject g, float duration) where T : UITweener {
		T t = g.AddComponent<T>();
		t.duration = duration;
		t.enabled = false;
		return t;
	}
	static Collider Box(GameObject g, bool trigger) {
		Collider c = g.AddComponent<Collider>();
		c.isTrigger = trigger;
		return c;
	}
	static UILabel Label(string name, Transform parent, string text) {
		UILabel l = Add<UILabel>(Obj(name, parent));
		l.text = text;
		return l;
	}
	static UISprite Sprite(string name, Transform parent) { return Add<UISprite>(Obj(name, parent)); }
	static ParticleSystem Particles(string name, Transform parent) { return Add<ParticleSystem>(Obj(name, parent)); }
	static Material Mat(string name, Shader shader) { Material m = new Material(shader); m.name = name; return m; }
	/// <summary>
	/// For example, Mats("Pillar", 4, …) gives Pillar0 to Pillar3.
	/// </summary>
	static Material[] Mats(string name, int count, Shader shader) {
		return Enumerable.Range(0, count).Select(i => Mat(name + i, shader)).ToArray();
	}

	/// <summary>
	/// The order matters where one object refers to another: GameLogic exists before the row tweens
	/// name it as their receiver, and Player exists before the star trail and the camera follow
	/// take its transform.
	/// </summary>
	static void Create() {
		Shader diffuse = new Shader("Diffuse"), unlit = new Shader("Unlit/Colored"), transparent = new Shader("Transparent/Diffuse");

		GameObject logic = Obj("GameLogic", null);
		Add<GameLogic>(logic);
		Add<GameData>(Obj("GameData", null));

		AudioManager audio = Add<AudioManager>(Obj("AudioManager", null));
		audio.effect_AudioSource = Add<AudioSource>(Obj("Effects", audio.transform));
		audio.music_AudioSource = Add<AudioSource>(Obj("Music", audio.transform));
		audio.music_AudioSource.clip = new AudioClip("GameClip");
		// Every public AudioClip field gets a clip named after the field without its "effect_"
		// prefix, so effect_CoinEffect becomes "CoinEffect". Show prints that name as the last
		// sound.
		foreach (System.Reflection.FieldInfo f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			f.SetValue(audio, new AudioClip(f.Name.Replace("effect_", "")));

		NGUI_Manager ui = Add<NGUI_Manager>(Obj("NGUI_Manager", null));
		// The panels are plain serializable classes, so each one must be created here, or every
		// read through it finds null.
		ui._3d = new NGUI_Manager.Panel_3D();
		ui.gameplay = new NGUI_Manager.Panel_Gameplay();
		ui.gameover = new NGUI_Manager.Panel_Gameover();
		ui.setting = new NGUI_Manager.Panel_Setting();
		ui.optimization = new NGUI_Manager.Panel_Optimization();
		ui.characters = new NGUI_Manager.Panel_Characters();
		ui.previewCharacters = new NGUI_Manager.Panel_PreviewCharacters();
		ui.iTweenObj = new NGUI_Manager.Panel_iTweenObj();
		NGUI_Manager.Panel_3D d = ui._3d;

		// Materials.
		d.PillarMaterial = Mats("Pillar", 4, diffuse);
		d.hotspotMat = Mat("Hotspot", unlit);
		d.CubeRenderMaterial = Mat("CubeRender", transparent);
		d.DiffuseSampleMaterial = Mat("DiffuseSample", diffuse);
		d.UnlitColoredSampleMateial = Mat("UnlitColoredSample", unlit);
		d.TranperentSampleMaterial = Mat("TransparentSample", transparent);

		// The player: bounds > parent (tween) > Player.
		GameObject bounds = Obj("Bounds", null);
		GameObject playerParent = Obj("PlayerParent", bounds.transform);
		d.playerParentTween = Tween<TweenPosition>(playerParent, 0.35f);
		// A z of −56 equals Row7's z, which is 16 − 12 × 6.
		Player = Obj("Player", playerParent.transform, new Vector3(0, 9.47f, -56));
		Player.tag = "Player";
		Player.transform.localScale = new Vector3(3, 3, 3);
		Rigidbody rb = Add<Rigidbody>(Player);
		// The body starts kinematic, so Land reports that the player is not falling until the game
		// releases it.
		rb.isKinematic = true;
		Add<MeshRenderer>(Player).sharedMaterial = Mat("PlayerMaterial", diffuse);
		Box(Player, false);
		Tween<TweenPosition>(Player, 0.35f);
		Tween<TweenRotation>(Player, 0.35f).to = new Vector3(-90, 0, 0);
		d.playerTweenScale = Tween<TweenScale>(Player, 0.15f);
		d.player = Add<PlayerControll>(Player);
		d.player.trail = Add<TrailRenderer>(Player);

		// The static base the player starts on, 12 units before the row it jumps to.
		GameObject staticBase = Obj("StaticBase", null, new Vector3(0, 0, -84));
		d.staticBase = Tween<TweenPosition>(staticBase, 0.35f);
		// Its target is its own starting position, so playing this tween forward ends where the
		// base began.
		d.staticBase.to = staticBase.transform.localPosition;
		Add<initialBaseRender>(Obj("Render", staticBase.transform)).transform.localScale = new Vector3(3.5f, 3, 5);

		// The rows: Row > Road > scaled parent > tween holder (with Render) > Pillar > Bonus, Bonussmall.
		GameObject rows = Obj("Rows", null);
		d.Rows = new TweenPosition[RowCount];
		d.rowObj = new Row[RowCount];
		for (int r = 0; r < RowCount; r++) {
			// Row r sits at z = 16 − 12r, from Row1 at 16 to Row7 at −56. RowIndex is 1-based,
			// while the arrays are 0-based.
			GameObject rowGo = Obj("Row" + (r + 1), rows.transform, new Vector3(0, 0, 16 - 12 * r));
			Row row = Add<Row>(rowGo);
			row.RowIndex = r + 1;
			d.Rows[r] = Tween<TweenPosition>(rowGo, 0.35f);
			d.Rows[r].eventReceiver = logic;
			// When a row's tween finishes, it calls MoveNewRow on the GameLogic object.
			d.Rows[r].callWhenFinished = "MoveNewRow";
			d.rowObj[r] = row;
			row.childRoad = new Road[RoadsPerRow];
			for (int k = 0; k < RoadsPerRow; k++) {
				// Road k is shifted by −k × 154, so the two roads sit side by side.
				Road road = Add<Road>(Obj("Road" + k, rowGo.transform, new Vector3(-k * RoadSpan, 0, 0)));
				// Rows 1, 3, 5 and 7 run Down and the rows between them run Up.
				road.direction = r % 2 == 0 ? Road.Direction.Down : Road.Direction.Up;
				road.childPillar = new Pillar[PillarsPerRoad];
				for (int p = 0; p < PillarsPerRoad; p++) road.childPillar[p] = MakePillar(road.transform, p * PillarSpacing);
				row.childRoad[k] = road;
			}
		}

		// Bounds of play: walls, the gap below the rows and the floor under it.
		Walls = Obj("Walls", null);
		// The walls stand at x = ±36. Step compares only x, so their y and z play no part.
		d.WallCollider1 = Obj("WallCollider", Walls.transform, new Vector3(36, -15.04f, 36.2f));
		d.WallCollider2 = Obj("WallCollider", Walls.transform, new Vector3(-36, -15.04f, 36.2f));
		foreach (GameObject wall in new[] { d.WallCollider1, d.WallCollider2 }) { Box(wall, true); Add<WallCollider>(wall); }
		// DropSound is a trigger at y −20 and gameoverCol a solid collider at −60. Land contacts
		// them in that order.
		DropSound = Obj("DropSound", null, new Vector3(0, -20, 0));
		Box(DropSound, true);
		GameoverCol = Obj("gameoverCol", null, new Vector3(0, -60, 0));
		Box(GameoverCol, false);

		// Effects.
		d.coinParticle = Particles("CoinParticle", null);
		d.StarParticleSys = Particles("StarParticle", null);
		d.RewardParticleSys = Particles("RewardParticle", null);
		d.RewardParticleSysCharacter = Particles("RewardParticleCharacter", null);
		d.StarParticleTrail = Obj("StarParticleTrail", null, new Vector3(0.2f, 8.5f, -58));
		Add<starparticle>(d.StarParticleTrail).targetTransform = Player.transform;
		d.splashLight = Obj("SplashLight", null, Vector3.zero, false);
		Add<RoundPath>(Obj("Moon", null, new Vector3(0, 1, 0)));
		GameObject vert = Obj("VertexColoured", null);
		Add<MeshFilter>(vert).mesh.vertices = new Vector3[8];
		Add<vertUpdate>(vert);
		GameObject prefab = Obj("BonussmallPrefab", null, Vector3.zero, false);
		Box(prefab, true);
		Add<bonusSmall>(prefab);
		Add<Edgepillareditor>(Obj("Edgepillareditor", null)).bonussmall = prefab;
		GameObject bridges = Obj("Bridges", null);
		Add<AndroidBridge>(bridges);
		Add<iOSBridge>(bridges);

		// Background layers and cameras.
		GameObject background = Obj("Background", null);
		d.Par_set1 = Add<BG_Shapes>(Obj("Par_set1", background.transform));
		// The second layer of each pair starts 496 units to the right of the first.
		d.Par_set2 = Add<BG_Shapes>(Obj("Par_set2", background.transform, new Vector3(496, 0, 0)));
		d.set1 = Add<BG_Shapes>(Obj("set1", background.transform));
		d.set2 = Add<BG_Shapes>(Obj("set2", background.transform, new Vector3(496, 0, 0)));
		// Only set1 and set2 get a speed.
		d.set1.speed = d.set2.speed = 0.5f;
		GameObject cam = Obj("MainCamera", null, new Vector3(0, 50, -20));
		NGUI_Manager.Panel_Gameplay g = ui.gameplay;
		g.Maincam = Add<Camera>(cam);
		// An orthographic size is half the view height, so the main camera sees 84 units from top
		// to bottom.
		g.Maincam.orthographicSize = 42;
		g.eggeCamFlw = Add<CamFollow>(cam);
		g.eggeCamFlw.Player = Player.transform;
		g.eggeCamFlw.ZFollow = true;
		// The camera follows Player in z, but only once the game enables it.
		g.eggeCamFlw.enabled = false;
		Add<ScreenShot>(cam);
		Add<ShakeEffect>(cam);
		g.HUDCam = Add<Camera>(Obj("HUDCamera", null, new Vector3(0, 0, -1000)));
		// 960 is half the 1920-pixel screen height set in Build, so one HUD unit is one pixel.
		g.HUDCam.orthographicSize = 960;

		// The UI.
		Transform hud = Obj("UI Root", null).transform;
		GameObject scoreGo = Obj("Score", hud);
		ui.iTweenObj.gameplay_Score = scoreGo;
		g.score = Add<UILabel>(scoreGo);
		g.score.fontSize = 55;
		g.scoreloc = Add<UILocalize>(scoreGo);
		// While scoreloc is disabled, the score label shows the number that ScoreUpdate writes.
		g.scoreloc.enabled = false;
		g.coin = Label("Coin", hud, "0");
		g.coinTween = Tween<TweenScale>(g.coin.gameObject, 0.3f);
		g.coinTween.to = new Vector3(1.3f, 1.3f, 1);
		g.bonusIndicator = Label("BonusIndicator", hud, "");
		g.bonusIndicator_ta = Tween<TweenAlpha>(g.bonusIndicator.gameObject, 0.6f);
		g.bonusIndicator_ta.to = 0;
		g.bonusIndicator_tp = Tween<TweenPosition>(g.bonusIndicator.gameObject, 0.6f);
		// The slider starts hidden. NGUI_Manager shows it through ShowSlider and hides it again in
		// GameOver.
		GameObject slider = Obj("BonusSlider", hud, Vector3.zero, false);
		g.bonusSlider = Add<UISlider>(slider);
		g.tweenSclaeBonusSlider = Tween<TweenScale>(slider, 0.3f);
		g.tweenSclaeBonusSlider.to = new Vector3(1.1f, 1.1f, 1);
		g.tweenSclaeBonusSlider.style = UITweener.Style.PingPong;
		g.sprBonusSlider = Sprite("Foreground", slider.transform);
		g._2xlabel = Label("2x", hud, "2x").gameObject;
		g._2xlabel.SetActive(false);
		GameObject extra = Obj("ExtraButton", hud);
		ui.iTweenObj.gameplay_ExtraButton = extra;
		// All five extra buttons start hidden. Program's button commands act only while one is
		// shown, and Show lists only the active ones.
		g.VideoEarnButton = Obj("VideoEarnButton", extra.transform, Vector3.zero, false);
		g.RewardButton = Obj("RewardButton", extra.transform, Vector3.zero, false);
		g.CharacterUnlockButton = Obj("CharacterUnlockButton", extra.transform, Vector3.zero, false);
		Climax climax = Add<Climax>(g.CharacterUnlockButton);
		climax.ts = Tween<TweenScale>(g.CharacterUnlockButton, 0.3f);
		climax.ts.style = UITweener.Style.PingPong;
		g.PrizeBtn = Obj("PrizeBtn", extra.transform, Vector3.zero, false);
		g.PrizeEarnBtn = Obj("PrizeEarnBtn", extra.transform, Vector3.zero, false);
		g.earn_Rewardlbl1 = Label("EarnReward1", g.VideoEarnButton.transform, "");
		g.earn_Rewardlbl2 = Label("EarnReward2", g.RewardButton.transform, "");
		g.gift_Rewardlbl1 = Label("GiftReward", g.PrizeBtn.transform, "");
		g.mainmenu_videoearn_Coinsprite = Sprite("VideoCoin1", g.VideoEarnButton.transform);
		g.mainmenu_videoearn_Coinsprite2 = Sprite("VideoCoin2", g.VideoEarnButton.transform);
		g.mainmenu_videoearn_Coinsprite3 = Sprite("VideoCoin3", g.VideoEarnButton.transform);
		g.coinSprite1_TopRight = Sprite("CoinTopRight", hud);
		g.coinSprite2_UnlockBtn = Sprite("UnlockCoin", g.CharacterUnlockButton.transform);
		g.coinSprite3_RewaredBtn = Sprite("RewardCoin", g.RewardButton.transform);
		g.coinSprite3_PrizeRewaredBtn = Sprite("PrizeCoin", g.PrizeEarnBtn.transform);
		GameObject menu = Obj("MainMenu", hud);
		ui.iTweenObj.gameplay_MainMenu = menu;
		GameObject characterButton = Obj("CharacterButton", menu.transform);
		g.characterbtnTweenScale = Tween<TweenScale>(characterButton, 0.4f);
		g.characterbtnTweenScale.to = new Vector3(1.15f, 1.15f, 1);
		g.characterbtnTweenScale.style = UITweener.Style.PingPong;
		g.coinSprite3_CharacterSelection = Sprite("CharacterCoin", characterButton.transform);
		g.cameraFade = Sprite("CameraFade", hud);
		// Alpha 0 keeps the fade sprite invisible until DoCameraFade sets it opaque.
		g.cameraFade.alpha = 0;
		g.cameraFadeTween = Tween<TweenAlpha>(g.cameraFade.gameObject, 0.4f);

		ui.gameover.HighScore = Label("HighScore", menu.transform, "0");
		ui.gameover.bestscore_Label = Label("BestScoreLabel", menu.transform, "BEST");

		Transform settings = Obj("Settings", hud).transform;
		ui.setting.MusicOn = Obj("MusicOn", settings);
		ui.setting.MusicOff = Obj("MusicOff", settings);
		ui.setting.soundOn = Obj("SoundOn", settings);
		ui.setting.soundOff = Obj("SoundOff", settings);
		ui.setting.RemoveAd = Obj("RemoveAd", settings);

		NGUI_Manager.Panel_Optimization o = ui.optimization;
		o.GraphicsQualityButton = Obj("GraphicsQualityButton", settings);
		o.GQ_DefaultCheckmark = Obj("DefaultCheckmark", o.GraphicsQualityButton.transform);
		o.GQ_LowCheckmark = Obj("LowCheckmark", o.GraphicsQualityButton.transform);
		o.ParticleSetup = Obj("ParticleSetup", null);
		o.AndroidGradient = Obj("AndroidGradient", hud, Vector3.zero, false);
		Gradient_UI_Texture gradient = Add<Gradient_UI_Texture>(Obj("Gradient", hud));
		gradient.color = new Color(5 / 255f, 0, 0);
		gradient.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);
		GameObject resLabel = Obj("ResolutionLabel", hud);
		Add<UILabel>(resLabel).fontSize = 25;
		Tween<TweenScale>(resLabel, 0.3f).to = new Vector3(1.2f, 1.2f, 1);
		Add<RILabel>(resLabel);
		// Glow sits under ParticleSetup, while Shadow and Haze sit at the root.
		o.AndroidSetMinus = new[] { Obj("Glow", o.ParticleSetup.transform), Obj("Shadow", null), Obj("Haze", null) };
		// One star per particle type. FireStar's alpha tween plays once and it also gets a
		// position tween, while the other two ping-pong.
		foreach (ParticleForce.ParticleType type in new[] { ParticleForce.ParticleType.Big, ParticleForce.ParticleType.Small, ParticleForce.ParticleType.FireStar }) {
			GameObject star = Obj("Star" + type, o.ParticleSetup.transform);
			Add<UISprite>(star);
			Tween<TweenAlpha>(star, 1).style = type == ParticleForce.ParticleType.FireStar ? UITweener.Style.Once : UITweener.Style.PingPong;
			if (type == ParticleForce.ParticleType.FireStar) Tween<TweenPosition>(star, 0.35f);
			Add<ParticleForce>(star).particleType = type;
		}

		ui.characters.characterWindow = Obj("CharacterWindow", hud, Vector3.zero, false);
		ui.characters.cubeSprite = Sprite("Cube", ui.characters.characterWindow.transform);
		ui.previewCharacters.window = Obj("PreviewWindow", hud, Vector3.zero, false);
		// Thirty inactive preview objects, so Characters_cls counts 30 characters, indices 0 to
		// 29.
		ui.previewCharacters.characters = Enumerable.Range(0, 30).Select(i => Obj("Character" + i, ui.previewCharacters.window.transform, Vector3.zero, false)).ToArray();

		Characters_cls chars = Add<Characters_cls>(Obj("Characters", null));
		chars.char_Material = Mats("Character", 26, diffuse);
		chars.sMat_29_1 = Mat("Character28_1", diffuse);
		chars.sMat_29_2 = Mat("Character28_2", diffuse);
		chars.sMat_29_3 = Mat("Character28_3", diffuse);
		chars.sMat_29_4 = Mat("Character28_4", diffuse);
	}

	/// <summary>
	/// Builds road &gt; PillarBase at x &gt; Holder &gt; Render and Pillar, so playing the push
	/// tween lowers the holder by 1.5 units over 0.45 s and carries the pillar and its render with
	/// it.
	/// </summary>
	static Pillar MakePillar(Transform road, float x) {
		GameObject scaled = Obj("PillarBase", road, new Vector3(x, 0, 0));
		GameObject holder = Obj("Holder", scaled.transform);
		TweenPosition push = Tween<TweenPosition>(holder, 0.45f);
		push.to = new Vector3(0, -1.5f, 0);
		Obj("Render", holder.transform);
		GameObject pillarGo = Obj("Pillar", holder.transform, new Vector3(0, -5, 0));
		pillarGo.tag = "Pillar";
		pillarGo.transform.localScale = new Vector3(7, 10, 5);
		Box(pillarGo, false);
		GameObject top = Obj("Bonus", pillarGo.transform, new Vector3(0, 0.5f, 0));
		Add<MeshRenderer>(top);
		Add<TopBase>(top);
		// The coin sits just above the Bonus top at 0.5.
		GameObject coin = Obj("Bonussmall", pillarGo.transform, new Vector3(0, 0.51095f, 0));
		Box(coin, true);
		Add<bonusSmall>(coin);
		return Add<Pillar>(pillarGo);
	}

	/// <summary>
	/// The row the player falls onto next: rowObj[GameLogic.currentRow] until the run's first landing, then the row after
	/// the one whose pillar it last landed on, standing or in the air.
	/// </summary>
	public static Row NextRow() {
		PlayerControll pc = NGUI_Manager._instance._3d.player;
		// Until the run's first landing, or while no pillar is held, the index is
		// GameLogic.currentRow. After that a 1-based RowIndex already points at the next 0-based
		// slot: if Number_OF_Rows is 7, landing on Row3 gives 3, which is Row4, and Row7 gives 7 %
		// 7 = 0, which wraps to Row1.
		int index = GameLogic.levelProgresscount == 0 || pc.currentPill == null ? GameLogic.currentRow : pc.currentPill.RowIndex % GameData.Number_OF_Rows;
		return NGUI_Manager._instance._3d.rowObj[index];
	}

	/// <summary>
	/// Only x extents are compared, and the ends count, so [0..7] and [7..14] overlap.
	/// </summary>
	static bool Overlaps(Bounds a, Bounds b) { return a.min.x <= b.max.x && b.min.x <= a.max.x; }

	/// <summary>
	/// The contacts of a fall onto the next row: a pillar under the player (its coin first when it shows); a body that no
	/// pillar holds (none under it, or knocked off its edge) falls on through DropSound onto gameoverCol. A body that is
	/// held (kinematic) or has ended its run does not fall; one whose collider is a trigger has passed DropSound already.
	/// </summary>
	public static string Land() {
		Rigidbody body = Player.GetComponent<Rigidbody>();
		if (body.isKinematic || GameData.currentScreen != GameData.CurrentScreen.GamePlay) return "the player is not falling";
		string said = "fell";
		// A trigger collider skips the pillar and DropSound and goes straight to gameoverCol.
		if (!Player.collider.isTrigger) {
			// Pillars are searched Road0 first and then in pillar order, so when the player spans
			// two pillars, the earlier one wins.
			Pillar p = NextRow().childRoad.SelectMany(r => r.childPillar).FirstOrDefault(q => Overlaps(Player.collider.bounds, q.collider.bounds));
			if (p != null) {
				said = "touched pillar " + Range(p.collider.bounds);
				// The coin is contacted before its pillar, so it is collected even when the player
				// is then knocked off.
				if (p.obj_BonusSmall.activeInHierarchy) {
					Host.Contact(Player, p.obj_BonusSmall);
					said += " and its coin";
				}
				Host.Contact(Player, p.gameObject);
				// If the pillar contact has made the body kinematic, the game is holding the
				// player and the fall ends there. Otherwise it continues through DropSound.
				if (body.isKinematic) return said;
				said += ", was knocked off";
			}
			Host.Contact(Player, DropSound);
			said += " into DropSound, then";
		}
		Host.Contact(Player, GameoverCol);
		return said + " onto gameoverCol";
	}

	/// <summary>
	/// Holds the wall the player overlapped on the previous Step, or null. A contact fires only
	/// when this changes to a wall, so staying inside a wall for many frames gives one contact, and
	/// leaving and coming back gives another.
	/// </summary>
	static GameObject wallMet;

	/// <summary>
	/// One frame of 1/60 s, then the walls' contact: a player whose collider meets a wall's gets it once, as it comes in.
	/// The walls span the play field in y and z, so only x is compared. Returns what the player met, or null.
	/// </summary>
	public static string Step() {
		// The frame runs first, so the overlap test sees positions after this frame's movement.
		Host.Frame(1 / 60f);
		NGUI_Manager.Panel_3D d = NGUI_Manager._instance._3d;
		GameObject wall = new[] { d.WallCollider1, d.WallCollider2 }.FirstOrDefault(w => Overlaps(Player.collider.bounds, w.collider.bounds));
		bool comesIn = wall != null && wall != wallMet;
		wallMet = wall;
		if (!comesIn) return null;
		Host.Contact(Player, wall);
		return "met " + wall.name;
	}

	/// <summary>A contact with a named object: WallCollider, DropSound or gameoverCol.</summary>
	public static string Hit(string name) {
		// Both walls are named WallCollider, so "hit WallCollider" contacts whichever one
		// Host.Find returns.
		GameObject target = Host.Find(name);
		if (target == null) return "no object " + name;
		Host.Contact(Player, target);
		return "hit " + name;
	}

	/// <summary>
	/// Formats to one decimal with the invariant culture, for example "[-3.5..3.5]".
	/// </summary>
	static string Range(Bounds b) { return string.Format(CultureInfo.InvariantCulture, "[{0:F1}..{1:F1}]", b.min.x, b.max.x); }

	public static string Show() {
		NGUI_Manager ui = NGUI_Manager._instance;
		NGUI_Manager.Panel_Gameplay g = ui.gameplay;
		StringBuilder s = new StringBuilder();
		s.AppendFormat("score: {0}  coins: {1}  best: {2}\n", g.score.text, g.coin.text, ui.gameover.HighScore.text);
		// A button counts only when it is active itself.
		string[] buttons = new[] { g.VideoEarnButton, g.RewardButton, g.CharacterUnlockButton, g.PrizeBtn, g.PrizeEarnBtn }.Where(b => b.activeSelf).Select(b => b.name).ToArray();
		s.AppendFormat("screen: {0}  buttons: {1}  slider: {2}\n", GameData.currentScreen, buttons.Length == 0 ? "none" : string.Join(",", buttons),
			g.bonusSlider.gameObject.activeSelf ? g.bonusSlider.value.ToString("F2", CultureInfo.InvariantCulture) : "hidden");
		AudioClip last = AudioManager._instance.effect_AudioSource.lastPlayed;
		s.AppendFormat("quality: {0} ({1})  rows: {2}  last sound: {3}\n", GameData.CustomQualityLevel, QualitySettings.names[QualitySettings.GetQualityLevel()],
			GameData.Number_OF_Rows, last == null ? "none" : last.name);
		// These counters come from HeyzapAds and are printed as they stand.
		s.AppendFormat("ads shown: interstitial {0}, rewarded {1}, banner {2}\n", HeyzapAds.interstitialsShown, HeyzapAds.rewardedShown, HeyzapAds.bannersShown);
		Row next = NextRow();
		// Lists the next row's pillars that reach into x −40..40, sorted left to right, each
		// marked "coin" while its coin is active.
		s.AppendFormat(CultureInfo.InvariantCulture, "player x: {0:F1}  next row {1}: {2}", Player.transform.position.x, next.RowIndex,
			string.Join(" ", next.childRoad.SelectMany(r => r.childPillar).Where(p => p.collider.bounds.max.x > -40 && p.collider.bounds.min.x < 40)
				.OrderBy(p => p.collider.bounds.min.x).Select(p => Range(p.collider.bounds) + (p.obj_BonusSmall.activeSelf ? " coin" : ""))));
		GameObject shown = ui.previewCharacters.characters.FirstOrDefault(c => c.activeSelf);
		// The preview line appears only while the window is active and some character in it is
		// shown.
		if (ui.previewCharacters.window.activeInHierarchy && shown != null) s.Append("\npreview: " + shown.name);
		return s.ToString();
	}
}
