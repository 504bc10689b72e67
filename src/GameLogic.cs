/*
 * Runs the session flow and per-frame timing for a game played on a field of rows, each made of
 * roads that carry pillars. It is a singleton that is created on first access or kept from the
 * first `Awake`, and it survives scene loads. `SetAndroidQuality` turns the device and the user's
 * settings into a `CustomQualityLevel`, then `MyCustomQualitySet` applies it. `SetData` brings the
 * settings UI in line with the saved `GameData` values. `StartGame` or `RestartGame` begins a run,
 * each successful hop calls `MoveSuccess` and `MoveNewRow`, and `GameOver` closes the run and
 * picks one post-game offer and whether an interstitial or a banner appears. Most state lives in
 * public statics shared with `GameData`, `Row`, `Road` and `PlayerControll`, and all scene objects
 * are reached through `NGUI_Manager._instance`.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour {
	
	public delegate void _OnRestart();
	/// <summary>
	/// Raised by `RestartGame` just before `StartGame`, so subscribers reset their own state before
	/// the new run's setup begins.
	/// </summary>
	public static _OnRestart _onRestart;
	
	public delegate void _OnRenderScaleChange();
	/// <summary>
	/// Raised only by quality levels 4, 5 and 6 in `MyCustomQualitySet`, after their shaders are
	/// set.
	/// </summary>
	public static _OnRenderScaleChange onRenderScaleChange;
	
	public delegate void _OnRenderScaleChangeNormal();
	/// <summary>
	/// Raised at the start of every `MyCustomQualitySet` call, whatever level is chosen, and before
	/// any level-specific change.
	/// </summary>
	public static _OnRenderScaleChangeNormal onRenderScaleChangeNormal;
	/// <summary>
	/// Seconds left in the current bonus streak. `Update` counts it down only while
	/// `PlayerControll.isbonusStreak` is set, and it is put back to 6 when it runs out and in
	/// `GameOver`.
	/// </summary>
	public static float bonus_Time=6f;
	
	/// <summary>
	/// Grows by the frame time and drops back to 0 after passing 0.4 s. Divided by 0.4 it is the
	/// blend factor between two background colours.
	/// </summary>
	private float _hotSpot_Timer;
	/// <summary>
	/// Index into `GameData.BGColors` of the colour being blended away from. It wraps to 0 at the
	/// array length.
	/// </summary>
	private int _hotSpotIndex;
	/// <summary>
	/// Taken from the 3D scene in `Start`. `Update` writes its colour every frame and copies it to
	/// several UI sprites and labels.
	/// </summary>
	private Material hotsportMat;
	
	
	//Property
	private static GameLogic m_instance;
	/// <summary>
	/// Counts up only while a run is started and the score is non-zero. It wraps to 0 after 2 s and
	/// is cleared in `GameOver`.
	/// </summary>
	private float move_Timer=0F;
	public static bool isNGUIGameover = false;
	/// <summary>
	/// Lazy singleton getter. With no instance yet it builds a new GameObject and adds this
	/// component, whose `Awake` runs inside `AddComponent` and already stores it.
	/// </summary>
	public static GameLogic _instance{
		get{
			if (m_instance == null) {
				GameObject obj = new GameObject("GameLogic");
				m_instance = obj.AddComponent<GameLogic>();
			}
			return m_instance;
		}
	}
	/// <summary>
	/// The first instance to wake becomes `m_instance`. Any later copy destroys its own GameObject,
	/// so one controller drives the shared statics.
	/// </summary>
	void Awake(){
		if(m_instance==null){
			m_instance = this;	
		}
		else if(m_instance!=this){
			Destroy(gameObject);
		}
	
		DontDestroyOnLoad(gameObject);
	}
	
	//Game Logic Variables
	
	public static int rowprogresscount=0;
	/// <summary>
	/// `progresscount` counts successful hops. The shown code never clears it between runs, whereas
	/// `levelProgresscount` is reset to 0 in `ResetGameSetup` and so counts hops within a single
	/// run.
	/// </summary>
	public static int progresscount=0;
	public static int levelProgresscount=0;
	/// <summary>
	/// Cleared in `ResetGameSetup`. A non-zero value there makes the player reset its own state
	/// first.
	/// </summary>
	public static int jumpCount = 0;
	/// <summary>
	/// Row the player stands on, as an index modulo `GameData.Number_OF_Rows`. `ResetGameSetup`
	/// uses it to place the static base tween.
	/// </summary>
	public static int currentRow=0;
	public static int rowRandomCounter=0;
	public static int nextrowRandomCounter = 0;
	
	/// <summary>
	/// Caps the frame rate at 60, and must run after `NGUI_Manager` has its 3D references, because
	/// it reads the hotspot material and all row objects from there.
	/// </summary>
	void Start () {
		Application.targetFrameRate = 60;
		hotsportMat = NGUI_Manager._instance._3d.hotspotMat;
		// `Random.Range` with integers excludes the upper bound, so this gives 9, 10 or 11.
		nextrowRandomCounter = Random.Range(9,12);
		InitialRowRandomize();
	}
	
	/// <summary>
	/// Last road direction handed out by `MoveNewRow`. Each call flips its sign (1, -1, 1, …), so
	/// rows that follow one another move in opposite directions.
	/// </summary>
	private int currentRandomDir=1;
	
	/// <summary>
	/// Bonus meter. `MoveSuccess` adds 11, 13 or 15 per hop, and `Update` drains 8 per second
	/// outside a streak. Passing 100 starts a streak, and `dealybonusStreak` then sets the meter to
	/// 100.
	/// </summary>
	public static float bonusSliderFactor=0;
	public static float bonuseSlider_TempValue = 0;
	/// <summary>
	/// Runs every frame. During a run it advances the ad and bonus timers. At all times it animates
	/// the hotspot colour, and only on menus does it copy that colour onto the menu coin sprites.
	/// </summary>
	void Update () {
		
		if(GameData.isStarted){
			// Total play time. When `GameData.ADMethod` is 1, `GameOver` compares it with
			// `GameData.ADSeconds`, and the reward and interstitial callbacks clear it.
			GameData.ADTimer+=Time.deltaTime;
			if(PlayerControll.isbonusStreak){
				bonus_Time-=Time.deltaTime;
			}
			
			// This check sits outside the streak test, but `bonus_Time` only falls during a
			// streak, so it fires once as a streak ends. At 60 fps that is about 360 frames after
			// the streak began.
			if(bonus_Time<=0){
				PlayerControll.isbonusStreak  = false;
				bonus_Time = 6f;
				NGUI_Manager._instance._3d.player.BonusStreakOver();
				
			}
			// The meter starts draining only once the score has left 0. Because the test comes
			// before the subtraction, the meter can end one frame below zero, for example about
			// -0.13 at 60 fps.
			if(GameData.currentScore!=0){
				move_Timer+=Time.deltaTime;
				
				if(bonusSliderFactor>=0 && !PlayerControll.isbonusStreak){
					bonusSliderFactor-=Time.deltaTime*8f;
				}
			}
				
		}
		
		// Keeps `move_Timer` inside 0 to 2 s. For example, 2.01 s becomes 0, and the fraction
		// above 2 is dropped.
		if(move_Timer>2f)
			move_Timer=0;
		
			
		//Hot spot section
		_hotSpot_Timer+=Time.deltaTime;
		// Every 0.4 s the colour pair moves on by one. With 4 colours the index steps 0, 1, 2, 3,
		// 0, and `_hotSpot_Timer` restarts.
		if(_hotSpot_Timer>0.4F){
			_hotSpotIndex++;
			if(_hotSpotIndex == GameData.BGColors.Length)
				_hotSpotIndex=0;
			
			// On a run that beat the best score, the game-over labels take the material's colour
			// once per step. That is the colour from the last frame, which has almost reached the
			// end of its blend.
			if(GameData.isScoreBeat){
				NGUI_Manager._instance.gameover.bestscore_Label.color = hotsportMat.color;
				NGUI_Manager._instance.gameover.HighScore.color = hotsportMat.color;
			}
			
			_hotSpot_Timer=0;
		}
		// Target colour of the blend, the next entry wrapped around. With 4 colours, index 3
		// blends toward colour 0.
		int index = _hotSpotIndex+1;
		if(index == GameData.BGColors.Length)
			index = 0;
		
		// The blend factor reaches 1 at the 0.4 s step, so each colour pair blends without a jump.
		hotsportMat.color = Color.Lerp(GameData.BGColors[_hotSpotIndex],GameData.BGColors[index],_hotSpot_Timer/0.4F);
		
		// The remaining UI tinting happens only outside a run, that is on menus and after game
		// over.
		if(GameData.isStarted)
			return;
		
		NGUI_Manager._instance.gameplay.mainmenu_videoearn_Coinsprite.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.mainmenu_videoearn_Coinsprite2.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.mainmenu_videoearn_Coinsprite3.color = hotsportMat.color;
		
		NGUI_Manager._instance.gameplay.coinSprite1_TopRight.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.coinSprite2_UnlockBtn.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.coinSprite3_RewaredBtn.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.coinSprite3_PrizeRewaredBtn.color = hotsportMat.color;
		
		NGUI_Manager._instance.gameplay.coinSprite3_CharacterSelection.color = hotsportMat.color;
		NGUI_Manager._instance.characters.cubeSprite.color = hotsportMat.color;
	}
	
	public void SetiOSQuality(){
	}
	
	/// <summary>
	/// Chooses `GameData.CustomQualityLevel` through a series of overrides, each of which beats the
	/// ones before it. The steps are screen size, then low-end hardware, then high-end hardware,
	/// then the user's low-graphics choice, and the result is applied with `MyCustomQualitySet`.
	/// </summary>
	public void SetAndroidQuality(){
		int height,width;
		
		height = Screen.height;
		width = Screen.width;
		
		// Uses the longer screen side, so portrait and landscape give the same tier. If the value
		// reaches `android_Limit3`, none of the three bands match and the level keeps its previous
		// value.
		width = Mathf.Max(height,width);
		if(width<GameData.android_Limit1){
			Debug.Log("Inside Limite "+GameData.android_Limit1);
			GameData.CustomQualityLevel = GameData.android_Limit1_CAP;
		}else if(width<GameData.android_Limit2){
			Debug.Log("Inside Limite "+GameData.android_Limit2);
			GameData.CustomQualityLevel = GameData.android_Limit2_CAP;
		}else if(width<GameData.android_Limit3){
			Debug.Log("Inside Limite "+GameData.android_Limit3);
			GameData.CustomQualityLevel = GameData.android_Limit3_CAP;
		}
		
		// Two or fewer cores, or 800 MB or less of memory, forces the lowest cap and hides the
		// graphics-quality button, so the user cannot raise it.
		if(SystemInfo.processorCount<=2 || SystemInfo.systemMemorySize<=800){
			GameData.CustomQualityLevel = GameData.android_LowestCap;
			NGUITools.SetActiveSelf(NGUI_Manager._instance.optimization.GraphicsQualityButton,false);
		}
		
		Debug.Log("Memory size is "+SystemInfo.systemMemorySize);
		Debug.Log("PCount is "+SystemInfo.processorCount);
		Debug.Log("width is "+width);
		
		// The high-end check runs after the low-end one and wins over the size bands. For example,
		// 4 cores, 2048 MB and 1920×1080 give width 1920 and `android_Limit3_CAP`.
		if(SystemInfo.processorCount>=4 && SystemInfo.systemMemorySize >=1500 && width>1600){
			GameData.CustomQualityLevel = GameData.android_Limit3_CAP;
			NGUITools.SetActiveSelf(NGUI_Manager._instance.optimization.GraphicsQualityButton,false);
		}
		
		
		// A saved graphics setting of 0 overrides every device-based choice above.
		if(GameData.GraphicsSetting == 0)
			GameData.CustomQualityLevel = GameData.android_LowestCap;
		
		MyCustomQualitySet();
	}
	
	/// <summary>
	/// Turns `CustomQualityLevel` into a Unity quality preset chosen by name, shaders for the
	/// pillar and cube materials, particle and gradient objects, and for some levels the physics
	/// step. Levels without a branch (11, 12 and any above 13) get only the event and the row reset
	/// at the top.
	/// </summary>
	private void MyCustomQualitySet(){
		if(onRenderScaleChangeNormal!=null)
			onRenderScaleChangeNormal();
		
		// Before the first hop since launch (`progresscount` is 0), the field goes back to 7 rows.
		// Level 13 below can cut it to 5 again in the same call, and `Rows` must hold at least 7
		// entries.
		if(progresscount<1){
			GameData.Number_OF_Rows = 7;
			NGUI_Manager._instance._3d.Rows[5].gameObject.SetActive(true);
			NGUI_Manager._instance._3d.Rows[6].gameObject.SetActive(true);
			NGUI_Manager._instance.optimization.AndroidGradient.SetActive(false);
		}
		
		Debug.Log("Chossing quality "+GameData.CustomQualityLevel);
		string[] names = QualitySettings.names;
		
		// Each branch searches `QualitySettings.names` for an exact name. If none matches, the
		// quality level stays as it was, and the loop does not stop early.
		if(GameData.CustomQualityLevel==0){
			
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="Simple")
					QualitySettings.SetQualityLevel(i);
			}
			
			// The shader is swapped on the `Material` objects themselves, so the change reaches
			// every renderer that uses them, not just one pillar.
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.DiffuseSampleMaterial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.TranperentSampleMaterial.shader;
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(true);
			
		}else if(GameData.CustomQualityLevel==1){
			
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level1")
					QualitySettings.SetQualityLevel(i);
			}
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.TranperentSampleMaterial.shader;
			
		}else if(GameData.CustomQualityLevel==2){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level2")
					QualitySettings.SetQualityLevel(i);
			}
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.DiffuseSampleMaterial.shader;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.TranperentSampleMaterial.shader;
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
		}else if(GameData.CustomQualityLevel==3){
			
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level1")
					QualitySettings.SetQualityLevel(i);
			}
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
		}else if(GameData.CustomQualityLevel==4){
			
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level3")
					QualitySettings.SetQualityLevel(i);
			}
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
			if(onRenderScaleChange!=null)
				onRenderScaleChange();
			
			// 0.023 s gives about 43 physics steps per second, and level 5 sets 0.028, about 36.
			// Other levels leave `Time.fixedDeltaTime` as it was.
			Time.fixedDeltaTime = 0.023F;
			
		}else if(GameData.CustomQualityLevel==5){
			Debug.Log("Choosing quality level 5");
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level4")
					QualitySettings.SetQualityLevel(i);
			}
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
			if(onRenderScaleChange!=null)
				onRenderScaleChange();
			
			Time.fixedDeltaTime = 0.028F;
			
			
		}else if(GameData.CustomQualityLevel==6){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level3")
					QualitySettings.SetQualityLevel(i);
			}
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
			if(onRenderScaleChange!=null)
				onRenderScaleChange();
			
		}else if(GameData.CustomQualityLevel==7){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level3")
					QualitySettings.SetQualityLevel(i);
			}
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
		}else if(GameData.CustomQualityLevel==8){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="Simple")
					QualitySettings.SetQualityLevel(i);
			}
			
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(true);
			
			// Levels 8, 9 and 10 switch off every object in `AndroidSetMinus`, and no branch here
			// switches them back on.
			for (int i = 0; i < NGUI_Manager._instance.optimization.AndroidSetMinus.Length; i++) {
				NGUI_Manager._instance.optimization.AndroidSetMinus[i].SetActive(false);
			}
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.DiffuseSampleMaterial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
		}else if(GameData.CustomQualityLevel==9){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="Simple")
					QualitySettings.SetQualityLevel(i);
			}
			
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
			for (int i = 0; i < NGUI_Manager._instance.optimization.AndroidSetMinus.Length; i++) {
				NGUI_Manager._instance.optimization.AndroidSetMinus[i].SetActive(false);
			}
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.DiffuseSampleMaterial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
	     	
		}else if(GameData.CustomQualityLevel==10){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level1")
					QualitySettings.SetQualityLevel(i);
			}
			
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(true);
			
			for (int i = 0; i < NGUI_Manager._instance.optimization.AndroidSetMinus.Length; i++) {
				NGUI_Manager._instance.optimization.AndroidSetMinus[i].SetActive(false);
			}
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
		}else if(GameData.CustomQualityLevel==13){
			for (int i = 0; i < names.Length; i++) {
				if(names[i]=="My_Level3")
					QualitySettings.SetQualityLevel(i);
			}
			
			//Toggle Particle
			NGUI_Manager._instance.optimization.ParticleSetup.SetActive(false);
			
			
			for (int i = 0; i < NGUI_Manager._instance._3d.PillarMaterial.Length; i++) {
				NGUI_Manager._instance._3d.PillarMaterial[i].shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader ;
			}
			
			NGUI_Manager._instance._3d.CubeRenderMaterial.shader = NGUI_Manager._instance._3d.UnlitColoredSampleMateial.shader;
			
			// Only before the first hop since launch does level 13 shrink the field to 5 rows. It
			// hides `Rows[5]` and `Rows[6]` and shows the gradient in their place.
			if(progresscount<1){
				GameData.Number_OF_Rows = 5;
				NGUI_Manager._instance._3d.Rows[5].gameObject.SetActive(false);
				NGUI_Manager._instance._3d.Rows[6].gameObject.SetActive(false);
				NGUI_Manager._instance.optimization.AndroidGradient.SetActive(true);
			}
		}
			
		
		
	}
	
	/// <summary>
	/// Fits the orthographic camera and the two side wall colliders to the screen's height-to-width
	/// ratio. `GameData.Set_DeviceZoom` picks between two fitting formulas.
	/// </summary>
	private void SetCameraSize(){
		
		if(GameData.Set_DeviceZoom==0){
			
			// Multiplying by `1.0F` makes this float division, since integer division would give 1
			// for most portrait screens. For 1080×1920 the ratio is about 1.778.
			float aspect = Screen.height/(Screen.width*1.0F);
			Debug.Log("aspect is "+aspect);
			// The size scales linearly from the 1.77 ratio. At 1.778 it is about 42.19, and at
			// 1.333 (768×1024) it is 42 - 0.993*10.4 ≈ 31.7.
			float cameraSize = 42f-(1.77F-aspect)/0.44f*10.4f;
			NGUI_Manager._instance.gameplay.Maincam.orthographicSize = cameraSize;
			
			NGUI_Manager._instance._3d.WallCollider1.transform.localPosition = new Vector3(36F,-15.04F,36.2F);
			NGUI_Manager._instance._3d.WallCollider2.transform.localPosition = new Vector3(-36F,-15.04F,36.2F);
			
		}else{
			
			float aspect = Screen.height/(Screen.width*1.0F);
			Debug.Log("aspect is "+aspect);
			// In the zoom mode the walls move outward as the screen gets wider. At ratio 1.333,
			// pos = 36 + 0.993*6.5 ≈ 42.45.
			float pos = 36f+(1.77F-aspect)/0.44f*6.5f;
			Debug.Log("targetsize is "+pos);
			Vector3 widthVector = NGUI_Manager._instance._3d.WallCollider1.transform.localPosition;
			Vector3 widthVectorX = NGUI_Manager._instance._3d.WallCollider2.transform.localPosition;
			
			widthVector.x = pos;
			widthVectorX.x = -(pos);

			NGUI_Manager._instance._3d.WallCollider1.transform.localPosition = widthVector;
			NGUI_Manager._instance._3d.WallCollider2.transform.localPosition = widthVectorX;
			
			// In this mode the camera shrinks less. At ratio 1.333 the size is 42 - 0.993*2.5 ≈
			// 39.5, against 31.7 in the other mode.
			float cameraSize = 42f-(1.77F-aspect)/0.44f*2.5f;
			NGUI_Manager._instance.gameplay.Maincam.orthographicSize = cameraSize;
		}
	}

	/// <summary>
	/// Copies the saved settings into the runtime flags and the UI: camera fit, music and sound
	/// toggles, the remove-ad button, the coin total, the best score, reward labels, road speed and
	/// graphics checkmarks.
	/// </summary>
	public void SetData(){

		
		SetCameraSize();

		
		if(GameData.MusicSetting==1){
			GameData.isMusic = true;
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.MusicOn,true);
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.MusicOff,false);
		}else{
			GameData.isMusic = false;
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.MusicOn,false);
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.MusicOff,true);
		}
		// Runs after `GameData.isMusic` is set, so `AudioManager` reads the new value. The same
		// order holds for `SoundChange` below.
		AudioManager._instance.MusicChange();
		
		if(GameData.SoundSetting==1){
			GameData.isSound = true;
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.soundOn,true);
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.soundOff,false);
		}else{
			GameData.isSound = false;
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.soundOn,false);
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.soundOff,true);
		}
		AudioManager._instance.SoundChange();
		
		if(GameData.Ach_Premium==1){
			NGUITools.SetActiveSelf(NGUI_Manager._instance.setting.RemoveAd,false);
		}
		
		NGUI_Manager._instance.gameplay.coin.text = GameData.coinCount.ToString();
		
		// Refreshes `scoretoBeat` from the stored best before the label shows it.
		GetScoretoBeat();
		NGUI_Manager._instance.gameover.HighScore.text = GameData.scoretoBeat.ToString();
		
		NGUI_Manager._instance.gameplay.earn_Rewardlbl1.text = "+"+GameData.Set_RewardPoint.ToString();
		NGUI_Manager._instance.gameplay.earn_Rewardlbl2.text = "+"+GameData.Set_RewardPoint.ToString();
		NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+"+GameData.Set_PrizePoint.ToString();
		
		// `Set_GlobalSpeed` is read as a percentage. For example, 150 gives a direction vector of
		// (-1.5, 0, 0).
		Road.leftDir = new Vector3(-1f,0f,0f)*(GameData.Set_GlobalSpeed/100F);
		
		if(GameData.GraphicsSetting==0){
			NGUITools.SetActiveSelf(NGUI_Manager._instance.optimization.GQ_DefaultCheckmark,false);
			NGUITools.SetActiveSelf(NGUI_Manager._instance.optimization.GQ_LowCheckmark,true);
		}else{
			NGUITools.SetActiveSelf(NGUI_Manager._instance.optimization.GQ_DefaultCheckmark,true);
			NGUITools.SetActiveSelf(NGUI_Manager._instance.optimization.GQ_LowCheckmark,false);
		}
	}
	
	/// <summary>
	/// Copies `currentScore` into the stored best as it is, with no comparison, and then saves.
	/// </summary>
	public void SaveHighScore(){
		
		GameData.normalHighScore = GameData.currentScore;
		
		GameData.WriteFastData();
	}
	
	/// <summary>
	/// Gives each row a speed tier and re-rolls its pillars at startup. Every road in a row gets
	/// the same speed.
	/// </summary>
	public void InitialRowRandomize(){
		for (int j = 0; j < GameData.Number_OF_Rows; j++) {
			TopBase.prevIndex = -1;
			// Tier limiting: a tier chosen twice in a row is left out of the next pick, so no tier
			// appears three times running. The `Row` counters are static and shared with
			// `MoveNewRow`, so such a streak can run across both methods.
			int speedValue = Random.Range(0,3);
			// `Random.Range(1,3)` yields 1 or 2. The second branch maps 0 or 1 to 0 or 2, and the
			// third yields 0 or 1.
			if(Row._1Speed_Count>1){
				speedValue = Random.Range(1,3);			
			}else if(Row._2Speed_Count>1){
				speedValue = Random.Range(0,2);
				if(speedValue==1)
					speedValue=2;
			}else if(Row._3Speed_Count>1){
				speedValue = Random.Range(0,2);
			}
			
			// Picking a tier adds to its own streak counter and clears the other two. For example,
			// picks 0, 0 give `_1Speed_Count` 2, which forces the next pick to 1 or 2.
			if(speedValue==0){
				Row._2Speed_Count = 0;
				Row._3Speed_Count = 0;
				Row._1Speed_Count++;
			}else if(speedValue==1){
				Row._1Speed_Count = 0;
				Row._3Speed_Count = 0;
				Row._2Speed_Count++;
			}else if(speedValue==2){
				Row._1Speed_Count = 0;
				Row._2Speed_Count = 0;
				Row._3Speed_Count++;
			}
			
			
			float speed = 0;
			
			// `Road.Range_speed` must hold at least 3 entries, since the index can be 0, 1 or 2.
			speed = Road.Range_speed[speedValue];
			// `rowObj` is indexed by `j` up to `Number_OF_Rows`, so it must have at least that
			// many entries. Each pillar is re-randomised and then has its vertex colours rebuilt.
			for (int i = 0; i < NGUI_Manager._instance._3d.rowObj[j].childRoad.Length; i++) {
				
					NGUI_Manager._instance._3d.rowObj[j].childRoad[i].speed = speed;
					for (int k = 0; k < NGUI_Manager._instance._3d.rowObj[j].childRoad[i].childPillar.Length; k++) {
						NGUI_Manager._instance._3d.rowObj[j].childRoad[i].childPillar[k].NewRandomize();
						NGUI_Manager._instance._3d.rowObj[j].childRoad[i].childPillar[k].tb.MakeVertexColor();
					}
				
			}
		}
	}
	
	/// <summary>
	/// Puts per-run visuals and counters back to their start values and slides the static base into
	/// place behind the current row.
	/// </summary>
	public void ResetGameSetup(){
		NGUI_Manager._instance._3d.RewardParticleSys.gameObject.SetActive(false);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.gameObject.SetActive(false);
		
		NGUI_Manager._instance.previewCharacters.window.SetActive(false);
		// Sets the in-run score size. `GameOver` enlarges it to 76 for the menu.
		NGUI_Manager._instance.gameplay.score.fontSize = 55;
		AudioManager._instance.effect_AudioSource.pitch = 1F;
		
		// With this at 0, `MoveSuccess` treats the next hops as the first ones of a run, which
		// controls camera follow and row recycling.
		levelProgresscount = 0;
		
		NGUI_Manager._instance.gameplay.tweenSclaeBonusSlider.enabled = false;
		NGUI_Manager._instance.gameplay.bonusSlider.transform.localScale = Vector3.one;
		PlayerControll.isJumpAvailable = true;

		
		
		
		
		
		// The base tween moves from 54 units ahead of the current row to 16 units behind it. For a
		// row at z = -100 it plays from -46 to -116 in 0.35 s.
		Vector3 baseworldpos = NGUI_Manager._instance._3d.rowObj[currentRow].transform.localPosition;
		
		
		TweenPosition tp =NGUI_Manager._instance._3d.staticBase; 
		Vector3 vec = baseworldpos - new Vector3(0F,0F,16);
		Vector3 toVec = vec + new Vector3(0F,0F,70F);
		
		tp.from = toVec;
		tp.to = vec;
		tp.ResetToBeginning();
		tp.delay = 0F;
		tp.duration=0.35f;
		tp.PlayForward();
		
		// The player is reset only if it hopped during the last run.
		if(jumpCount!=0)
			NGUI_Manager._instance._3d.player.ResetPlayer();
		jumpCount = 0;
		
		
	}
	
	/// <summary>
	/// Called through `Invoke` 0.1 s after `MoveSuccess` starts a streak. It plays the streak
	/// effects and fills the meter.
	/// </summary>
	private void dealybonusStreak(){
		
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay._2xlabel,true);
		// The star burst is left out at quality level 13, while the trail is still shown.
		if(GameData.CustomQualityLevel!=13){
			NGUI_Manager._instance._3d.StarParticleSys.transform.position = NGUI_Manager._instance._3d.player.transform.position;
			NGUI_Manager._instance._3d.StarParticleSys.Emit(20);
		}
		NGUI_Manager._instance._3d.StarParticleTrail.SetActive(true);
		
		NGUI_Manager._instance.DoCameraFade(0.2F,Color.white);
		NGUI_Manager._instance.gameplay.tweenSclaeBonusSlider.ResetToBeginning();
		NGUI_Manager._instance.gameplay.tweenSclaeBonusSlider.PlayForward();
		NGUI_Manager._instance._3d.player.RandomColor();
		
		// The slider shows full, and the meter is set to 100. `Update` doesn't drain it during the
		// streak, so it starts falling from 100 once the streak ends.
		NGUI_Manager._instance.gameplay.bonusSlider.value = 1f;
		bonuseSlider_TempValue = 1f;
		bonusSliderFactor = 100;
		AudioManager._instance.Play_Effect_Bonus();
	}
	
	/// <summary>
	/// Called once for each successful hop. It advances the counters, fills the bonus meter, turns
	/// on camera follow, and from the third hop of a run pushes the row behind the player forward.
	/// </summary>
	public void MoveSuccess(){
		rowprogresscount++;
		progresscount++;
		levelProgresscount++;
		
		// Larger `GameData.BonuseSequence` values fill faster. With no drain, sequence 0 needs 10
		// hops (110 > 100) and sequence 2 needs 7 hops (105).
		if(GameData.BonuseSequence==2){
			bonusSliderFactor+=15;
		}else if(GameData.BonuseSequence==1){
			bonusSliderFactor+=13;
		}else if(GameData.BonuseSequence==0){
			bonusSliderFactor+=11;
		}
		
		// The streak flag is set at once so later hops do not start it again. The visible effects
		// follow 0.1 s later through `Invoke`.
		if(bonusSliderFactor>100 && !PlayerControll.isbonusStreak){
			PlayerControll.isbonusStreak = true;
			Invoke("dealybonusStreak",0.1f);
			
		}
		
		
		// Only the first two hops of a run are undone when the run total is already above 1, so
		// after a restart progresscount and rowprogresscount don't grow during the two-step entry
		// onto the field. On the very first run progresscount starts at 0, so only the first hop
		// is kept: the run then counts as if restarted at 1, with currentRow 0.
		if(progresscount>1){
			// The first two hops of each run are the ones taken back here.
			if(levelProgresscount==1 || levelProgresscount==2){
				progresscount--;
				rowprogresscount--;
			}
		}
		
		// Camera follow starts on the second hop of a run and recomputes its offset from where the
		// camera is at that moment.
		if(levelProgresscount>1 && !NGUI_Manager._instance.gameplay.eggeCamFlw.enabled){
			NGUI_Manager._instance.gameplay.eggeCamFlw.enabled = true;
			NGUI_Manager._instance.gameplay.eggeCamFlw.RecalculateDiff();
		}
		
		// From the third hop on, `rowprogresscount` is taken back down here, because `MoveNewRow`
		// advances that counter on its own.
		if(levelProgresscount>2){
			rowprogresscount--;
			// With 7 rows and `progresscount` 9, the current row is 8 % 7 = 1.
			currentRow = (progresscount-1)%GameData.Number_OF_Rows;
			
			float speed = -8f;
			int speedRange = Random.Range(0,3);
			speed = Road.Range_speed[speedRange];
			
			// The row one step behind the current one (index 7 % 7 = 0 in that example) is shown
			// and tweened 50 units forward along z over 0.35 s.
			int index = (progresscount-2)%GameData.Number_OF_Rows;
			TweenPosition tp = NGUI_Manager._instance._3d.Rows[index];
			Vector3 pos = tp.transform.localPosition;
			tp.gameObject.SetActive(true);
			tp.from.Set(pos.x,pos.y,pos.z);
			tp.to.Set(pos.x,pos.y,pos.z+50);
			tp.duration = 0.35f;
			
			tp.ResetToBeginning();
			tp.PlayForward();
		}
	}
	
	/// <summary>
	/// Recycles one row to the far end of the field and gives it new pillars, a new speed tier and
	/// the opposite road direction from the previous recycled row.
	/// </summary>
	public void MoveNewRow(){
		rowprogresscount++;
		
		// Rows are spaced 12 units apart along z. With 7 rows and `rowprogresscount` 10, z = -8 -
		// (10+3+0)*12 = -164, and with 5 rows the term shrinks by 2 rows' worth.
		Vector3 forPos = new Vector3(0F,0F,(-8)-((rowprogresscount+3+GameData.Number_OF_Rows-7)*12));
		
		// With 7 rows and `rowprogresscount` 10 this is index 1. `Rows[index]` and `rowObj[index]`
		// are used as the same row.
		int index = (rowprogresscount-2)%GameData.Number_OF_Rows;
		NGUI_Manager._instance._3d.Rows[index].transform.localPosition = forPos;
		
		// Pillars are re-randomised here without `MakeVertexColor`, unlike in
		// `InitialRowRandomize`.
		for (int j = 0; j < NGUI_Manager._instance._3d.rowObj[index].childRoad.Length; j++) {
			for (int k = 0; k < NGUI_Manager._instance._3d.rowObj[index].childRoad[j].childPillar.Length; k++) {
				NGUI_Manager._instance._3d.rowObj[index].childRoad[j].childPillar[k].NewRandomize();
			}
		}
		
		int speedValue = Random.Range(0,3);
		float speed = 0f;
		int direction=1;
		
		direction = (currentRandomDir*-1);
		
		// Same tier limiting as in `InitialRowRandomize`, and it shares the `Row` streak counters
		// with it.
		if(Row._1Speed_Count>1){
			speedValue = Random.Range(1,3);			
		}else if(Row._2Speed_Count>1){
			speedValue = Random.Range(0,2);
			if(speedValue==1)
				speedValue=2;
		}else if(Row._3Speed_Count>1){
			speedValue = Random.Range(0,2);
		}
		
		if(speedValue==0){
			Row._2Speed_Count = 0;
			Row._3Speed_Count = 0;
			Row._1Speed_Count++;
		}else if(speedValue==1){
			Row._1Speed_Count = 0;
			Row._3Speed_Count = 0;
			Row._2Speed_Count++;
		}else if(speedValue==2){
			Row._1Speed_Count = 0;
			Row._2Speed_Count = 0;
			Row._3Speed_Count++;
		}
		
		
		speed = Road.Range_speed[speedValue];
	
		
		// Every road in the row gets the same direction and speed.
		for (int j = 0; j < NGUI_Manager._instance._3d.rowObj[index].childRoad.Length; j++) {
			
				if(direction==1)
					NGUI_Manager._instance._3d.rowObj[index].childRoad[j].speed_dir = 1;
				else
					NGUI_Manager._instance._3d.rowObj[index].childRoad[j].speed_dir = -1;
				
				NGUI_Manager._instance._3d.rowObj[index].childRoad[j].speed = speed;
		}
		
		// Stores the new direction so the next call flips it again.
		currentRandomDir = direction;
	}
	
	/// <summary>
	/// Starts a run. It clears the previous run's visuals, picks the player material, resets score
	/// and bonus state, and enables camera follow.
	/// </summary>
	public void StartGame(){
		
		// The post-game offer buttons are hidden half a second later, not at once.
		Invoke("HideExtraButtons",0.5F);
		AudioManager._instance.ResumeGameClip();
		GameData.currentScreen = GameData.CurrentScreen.GamePlay;
		
		// Runs before `GameData.isStarted` is set, so `ResetGameSetup` sees the menu state.
		ResetGameSetup();
		
		// Selections of 26 or higher fall back to material 0, and the others index `char_Material`
		// directly.
		if(Characters_cls.currentSelected>=26){
			PlayerControll.currentMaterial = Characters_cls.instance.char_Material[0];
		}else{
			PlayerControll.currentMaterial = Characters_cls.instance.char_Material[Characters_cls.currentSelected];
		}
		
		GameData.isStarted = true;
		GameData.isScreenshotTaken = false;
		GameData.currentScreen = GameData.CurrentScreen.GamePlay;
		GameData.isTweetPosted = false;
		NGUI_Manager._instance._3d.playerTweenScale.duration = 0.15F;
		
		GameData.BonuseSequence = 0;
		GameData.currentScore = 0;
		GameData.ResetGameData();
		
		// Sets the localisation key that the score label shows at the start of a run.
		NGUI_Manager._instance.gameplay.scoreloc.enabled = true;
		NGUI_Manager._instance.gameplay.scoreloc.key = "lblTutorial1";
		
		GameData.isScoreBeat = false;
		GetScoretoBeat();
		
		NGUI_Manager._instance.gameplay.eggeCamFlw.enabled = true;
		NGUI_Manager._instance.gameplay.eggeCamFlw.SetInitialDiff();
		
		// The player's entry tween plays only while `GameData.gameover_Count` is 0.
		if(GameData.gameover_Count==0){
			NGUI_Manager._instance._3d.playerParentTween.method = UITweener.Method.EaseOut;
			NGUI_Manager._instance._3d.playerParentTween.ResetToBeginning();
			NGUI_Manager._instance._3d.playerParentTween.PlayForward();
		}
		
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Passes the request straight to `Characters_cls.ForceExit`.
	/// </summary>
	public void Character_ForceExit(){
		Characters_cls.instance.ForceExit();
	}
	
	public void GetScoretoBeat(){
		GameData.scoretoBeat = GameData.normalHighScore;
	}
	
	/// <summary>
	/// Only sets the flag that `ScreenShot` polls. `RestartGame` cancels a pending `Invoke` of this
	/// method.
	/// </summary>
	public void TakeScreenShot(){
		ScreenShot.isRead = true;
	}
	
	/// <summary>
	/// Invoked 0.6 s after `GameOver`. Until then `RestartGame` returns without doing anything.
	/// </summary>
	private void ResetReadytoPlay(){
		GameData.isReadytoplay = true;
	}
	
	/// <summary>
	/// Restarts only once the post-game delay is over. It notifies subscribers, drops the stored
	/// screenshot bytes, cancels any pending screenshot, and starts a new run.
	/// </summary>
	public void RestartGame(){
		if(!GameData.isReadytoplay)
			return;
		if(_onRestart!=null)
			_onRestart();
		
		ScreenShot.imageBytes =  null;
		CancelInvoke("TakeScreenShot");
		StartGame();
	}
	
	/// <summary>
	/// Hides all five post-game offer buttons. `GameOver` calls it before showing the single offer
	/// it picks.
	/// </summary>
	public void HideExtraButtons(){
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.VideoEarnButton,false);
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.RewardButton,false);
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.CharacterUnlockButton,false);
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.PrizeBtn,false);
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.PrizeEarnBtn,false);
	}
	
	/// <summary>
	/// Invoked 2 s after game over, so unloading unused assets happens after the game-over
	/// transition has started.
	/// </summary>
	private void DealyReleseResource(){
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Ends a run. It resets run state, counts the game over, saves data, schedules the delayed
	/// resets, and then picks whether to show an interstitial, which post-game offer to show, and
	/// whether to refresh the banner.
	/// </summary>
	public void GameOver(){
		Invoke("DealyReleseResource",2f);
		
		GameData.isHelpProgress = false;
		// Enlarges the score for the menu, the reverse of the 55 set in `ResetGameSetup`.
		NGUI_Manager._instance.gameplay.score.fontSize = 76;
		NGUI_Manager._instance.gameplay.characterbtnTweenScale.enabled = false;
		
		
		
		
		Characters_cls.instance.CheckForUnlock();
		
		GameData.currentScreen = GameData.CurrentScreen.MainMenu;
		Road.GlobalFactor = 0.75f;
		
		// Blocks `RestartGame` for 0.6 s, until `ResetReadytoPlay` runs.
		GameData.isReadytoplay = false;
		Invoke("ResetReadytoPlay",0.6f);
		
		
		GameData.Write_Achievement_Data();
		
		// These counters drive the decisions below. `video_Count` and `prize_Count` are cleared
		// only when their offer is shown or paid.
		GameData.gameover_Count++;
		GameData.video_Count++;
		GameData.prize_Count++;
		
		NGUI_Manager._instance.previewCharacters.window.SetActive(false);
		
		NGUI_Manager._instance.gameplay.scoreloc.enabled = false;
		
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.RewardButton,false);
		NGUI_Manager._instance.ResetNotification();
		NGUI_Manager._instance._3d.playerTweenScale.duration = 0.3f;
		
		 
		NGUI_Manager._instance.gameplay.eggeCamFlw.enabled = false;
		
		// Cancels any streak in progress and empties the meter, so the next run starts with no
		// bonus.
		bonusSliderFactor = 0f;
		bonus_Time = 6;
		NGUI_Manager._instance._3d.player.BonusStreakOver();
		PlayerControll.isbonusStreak  = false;
		
		GameData.isinitStarted = false;
		
		move_Timer=0F;
		
		GameData.isStarted = false;
		
		// Gravity goes back to `PlayerControll.NormalGravity` 0.7 s later.
		Invoke("ResetGravity",0.7f);
		
		if(GameData.isScoreBeat)
			AudioManager._instance.Play_Effect_NewRecord();
			
		if(Application.internetReachability!=NetworkReachability.NotReachable){
			// A rewarded video is preloaded only when online and none is cached, so the offer can
			// appear after a later game over. An interstitial is preloaded beside it.
			if(!CustomHeyZap.instance.isHeyZapRewardedVideoAvaialble())
				CustomHeyZap.instance.fetchHeyZapRewardedVideo();
			CustomHeyZap.instance.fetchInterstitalAD();
		}
		
		// Tells `NGUI_Manager` to show its game-over screen before the ad and offer choices below.
		DelayNGUIGameover();
		
		// An interstitial is shown when a premium purchase is absent, an ad is loaded and the
		// chosen rule passes. With `ADMethod` 1 the rule is time: `ADSeconds` 120 with `ADTimer`
		// 130.7 gives 130 > 120. Any other method counts game overs against `ADCount`.
		bool isShowAD = false;
		GameData.Counter_AD++;
		if(GameData.ADMethod==1){
			if(((int)GameData.ADTimer)>GameData.ADSeconds && CustomHeyZap.instance.isHeyZapInterstitalAvaialble() && GameData.Ach_Premium!=1){
				isShowAD = true;  
				Invoke("ShowDealyAd",0.01f);
			}
		}else{
			if(GameData.Counter_AD>=GameData.ADCount && CustomHeyZap.instance.isHeyZapInterstitalAvaialble() && GameData.Ach_Premium!=1){
				isShowAD = true;  
				Invoke("ShowDealyAd",0.01f);
			}
		}
		
		// Exactly one offer is shown, in this priority: rewarded video, then character unlock,
		// then prize. If an interstitial is also showing, `isExtratoShow` holds the offer
		// animation until `HeyZap_InterstitialFinished`.
		if(GameData.video_Count>=GameData.ADVideoCount && CustomHeyZap.instance.isHeyZapRewardedVideoAvaialble()){
			GameData.video_Count = 0;
			HideExtraButtons();
			NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.VideoEarnButton,true);
			// With no ad, the ping plays, the extra-button tween starts after 0.02 s, and the menu
			// tween starts after 1 s.
			if(!isShowAD){
				AudioManager._instance.Play_Effect_ReceivePing();
				Invoke("MenuiTween",1F);
				Invoke("ExtraButtoniTween",0.02f);
			}else{
				GameData.isExtratoShow = true;
			}
		}else if(Characters_cls.instance.isUnlockAvailable()){
			HideExtraButtons();
			NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.CharacterUnlockButton,true);
			if(!isShowAD){
				AudioManager._instance.Play_Effect_ReceivePing();
				Invoke("MenuiTween",1F);
				Invoke("ExtraButtoniTween",0.02f);
			}else{
				GameData.isExtratoShow = true;
			}
		}else if(GameData.prize_Count>=GameData.Set_PrizeCount ||(GameData.SurPrizeGift==0 && GameData.gameover_Count>=2)){
			
			// The label shows the surprise amount when that path applies. Otherwise `currentPrice`
			// is set here, and `GivePrize` later pays the same figure.
			if(GameData.SurPrizeGift==0 && GameData.Set_SurPrizePoint!=72){
					NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+"+GameData.Set_SurPrizePoint.ToString();
			}else{
					// `Random.Range(0,2)` gives 0 or 1 with equal odds, so the price is
					// `Set_PrizePoint` or `Set_PrizePoint + 5`.
					int x = Random.Range(0,2);
					if(x==0){
						GameData.currentPrice = GameData.Set_PrizePoint;
					}else{
						GameData.currentPrice = GameData.Set_PrizePoint+5;
					}
				NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+"+GameData.currentPrice.ToString();
			}
			
			HideExtraButtons();
			NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.PrizeBtn,true);
			if(!isShowAD){
				AudioManager._instance.Play_Effect_ReceivePing();
				Invoke("MenuiTween",1F);
				Invoke("ExtraButtoniTween",0.02f);
			}else{
				GameData.isExtratoShow = true;
			}
		}else{
			// With no offer the menu tween plays at once, unless an interstitial will cover the
			// screen.
			if(!isShowAD){
				MenuiTween();
			}
		}
		
		// The banner is refreshed on the first game over, and on counts 7, 13, 19 and so on when
		// no banner is loaded. For example, 7 % 6 = 1 and 7 > 2.
		if((GameData.gameover_Count%6==1 && !CustomHeyZap.isBannerLoaded && GameData.gameover_Count>2) || GameData.gameover_Count==1){
			// This `return` ends `GameOver`, because the banner step is the last one.
			if(GameData.Ach_Premium==1 || GameData.ADBanner==0){
				return;
			}
			

		     // The banner is hidden and then shown again, so a fresh one is requested.
		     CustomHeyZap.instance.HideHeyZapBanner();
		
		     CustomHeyZap.instance.ShowHeyZapBanner();
		}
		
		
	}
	
	private void DelayNGUIGameover(){
		NGUI_Manager._instance.GameOver();
	}
	
	private void ExtraButtoniTween(){
		NGUI_Manager._instance.intitialExtraButtonTween();
	}
	
	/// <summary>
	/// Slides the score label to its menu position with an elastic ease over 0.9 s, then starts
	/// `NGUI_Manager`'s menu tweens.
	/// </summary>
	private void MenuiTween(){
		
		iTween.MoveTo(NGUI_Manager._instance.iTweenObj.gameplay_Score,iTween.Hash("position",new Vector3(-57.0f,246.57F,0F),"time",0.9f,
		                                                                         "delay",0f,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));
		
		NGUI_Manager._instance.initialMenuITween();
		
	}
	
	/// <summary>
	/// Shows the character picked by `Characters_cls.FindRandomCharacter` in the preview window
	/// with particles, and replaces the unlock button with the character button animation.
	/// </summary>
	public void GiveUnlockRandom(){
		AudioManager._instance.Play_Effect_NewCharEffect();
		// The returned index goes straight into `previewCharacters.characters`, so the two lists
		// must use the same order.
		int index = Characters_cls.instance.FindRandomCharacter();
		NGUI_Manager._instance.previewCharacters.window.SetActive(true);
		// Every preview model is switched off first, so only the chosen one is visible.
		for (int i = 0; i < NGUI_Manager._instance.previewCharacters.characters.Length; i++) {
			NGUI_Manager._instance.previewCharacters.characters[i].SetActive(false);
		}
		NGUI_Manager._instance.previewCharacters.characters[index].SetActive(true);
		
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.CharacterUnlockButton,false);
		NGUI_Manager._instance.gameplay.characterbtnTweenScale.enabled = true;
		
		
		
		NGUI_Manager._instance._3d.RewardParticleSys.gameObject.SetActive(true);
		NGUI_Manager._instance._3d.RewardParticleSys.transform.position = new Vector3(0.1F,5F,0F);
		NGUI_Manager._instance._3d.RewardParticleSys.Play(true);
	}
	
	/// <summary>
	/// Pays the prize offered after game over. It is ignored during a run and pays the same amount
	/// the label showed.
	/// </summary>
	public void GivePrize(){
		if(GameData.isStarted)
			return;
		// Resets the prize countdown, so the next prize comes after another `Set_PrizeCount` game
		// overs.
		GameData.prize_Count = 0;
		AudioManager._instance.Play_Effect_VideoSuccess();
		if(GameData.SurPrizeGift==0 && GameData.Set_SurPrizePoint!=72){
			GameData.coinCount+= GameData.Set_SurPrizePoint;
		}else{
			GameData.coinCount+= GameData.currentPrice;
		}
			
		// After this the surprise path in `GameOver` and here is never taken again.
		GameData.SurPrizeGift = 1;
		// Runs after the coins are added, so newly affordable unlocks are found before the data is
		// saved.
		Characters_cls.instance.CheckForUnlock();
		GameData.Write_Achievement_Data();
		
		NGUI_Manager._instance.gameplay.coin.text = GameData.coinCount.ToString();
		NGUI_Manager._instance.gameplay.coinTween.ResetToBeginning();
		NGUI_Manager._instance.gameplay.coinTween.PlayForward();
		
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.PrizeEarnBtn,true);
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.PrizeBtn,false);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.gameObject.SetActive(true);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.transform.position = new Vector3(0.1F,5F,0F);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.Play(true);
	}
	
	/// <summary>
	/// Pays for a watched rewarded video, only outside a run, and shows the reward-claimed button
	/// in place of the video button.
	/// </summary>
	public void HeyZap_GiveReward(){
		if(GameData.isStarted)
			return;
		AudioManager._instance.ResumeGameClip();
		AudioManager._instance.Play_Effect_VideoSuccess();
		// Watching a video clears both interstitial counters, so the next interstitial waits a
		// full count or time period.
		GameData.Counter_AD = 0;
		GameData.ADTimer = 0;
		GameData.coinCount+= GameData.Set_RewardPoint;
		Characters_cls.instance.CheckForUnlock();
		GameData.Write_Achievement_Data();
		
		NGUI_Manager._instance.gameplay.coin.text = GameData.coinCount.ToString();
		NGUI_Manager._instance.gameplay.coinTween.ResetToBeginning();
		NGUI_Manager._instance.gameplay.coinTween.PlayForward();
		
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.RewardButton,true);
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.VideoEarnButton,false);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.gameObject.SetActive(true);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.transform.position = new Vector3(0.1F,5F,0F);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.Play(true);
	}
	
	private void ResetGravity(){
		Physics.gravity = PlayerControll.NormalGravity;
		
	}
	
	/// <summary>
	/// Waits 0.1 s before handling the end of an interstitial.
	/// </summary>
	public void Delay_show_InterstitialFinished(){
		Invoke("HeyZap_InterstitialFinished",0.1f);
	}
	
	/// <summary>
	/// After an interstitial closes, an offer held back by `GameOver` gets its ping and delayed
	/// tweens. Without one, buttons are hidden and both tweens play at once.
	/// </summary>
	public void HeyZap_InterstitialFinished(){
		
		if(GameData.isExtratoShow){
				AudioManager._instance.Play_Effect_ReceivePing();
				Invoke("MenuiTween",1F);
				Invoke("ExtraButtoniTween",0.02f);
		}else{
			HideExtraButtons();
			MenuiTween();
			ExtraButtoniTween();
		}
	}
	
	public void HeyZap_VideoStarted(){
	}
	
	/// <summary>
	/// Hides the video button when a video stops and resumes the game audio.
	/// </summary>
	public void HeyZap_VideoStopped(){
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay.VideoEarnButton,false);
		AudioManager._instance.ResumeGameClip();
	}
	
	/// <summary>
	/// Game audio pauses while the ad plays sound, and `HeyZap_AudioFinished` resumes it.
	/// </summary>
	public void HeyZap_AudioStarted(){
		AudioManager._instance.PauseGameClip();
	}
	
	public void HeyZap_AudioFinished(){
		AudioManager._instance.ResumeGameClip();
	}
	
	/// <summary>
	/// Showing an interstitial restarts both the count rule and the time rule used in `GameOver`.
	/// </summary>
	public void Heyzap_Showing_Interstital(){
		GameData.Counter_AD = 0;
		GameData.ADTimer = 0;
	}
	
	/// <summary>
	/// Called through `Invoke` from `GameOver`. The premium check is repeated at show time.
	/// </summary>
	public void ShowDealyAd(){
		
		if(GameData.Ach_Premium==1){
			return;
		}
		CustomHeyZap.instance.ShowHeyZapInterstital();
	}
	
}
