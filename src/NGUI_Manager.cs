/*
 * Keeps a single instance that exposes the scene's references in serializable panels, and runs the
 * UI updates that the game logic calls. Update eases the bonus slider toward GameLogic's streak
 * factor every frame. ScoreUpdate, CoinUpdate and GameOver write labels from GameData.
 * DoCameraFade and the two iTween moves animate the HUD.
 */
using UnityEngine;

/// <summary>
/// Holds the scene's UI and 3D references, grouped in panels, and the small UI updates the game
/// logic asks for.
/// </summary>
public class NGUI_Manager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake. Other scripts reach every panel through it.
	/// </summary>
	public static NGUI_Manager _instance;

	[System.Serializable]
	public class Panel_3D {
		public PlayerControll player;
		public TweenPosition playerParentTween;
		public TweenScale playerTweenScale;
		public TweenPosition staticBase;
		// Rows and rowObj are the same ring of rows: the row tweens and the rows themselves.
		public TweenPosition[] Rows;
		/// <summary>
		/// Index i of rowObj and of Rows is the same row, and NextRow indexes rowObj with 0-based
		/// positions.
		/// </summary>
		public Row[] rowObj;
		public BG_Shapes Par_set1;
		public BG_Shapes Par_set2;
		public BG_Shapes set1;
		public BG_Shapes set2;
		// Exactly four; TopBase picks one of them at random.
		public Material[] PillarMaterial;
		public Material hotspotMat;
		public Material CubeRenderMaterial;
		public Material DiffuseSampleMaterial;
		public Material UnlitColoredSampleMateial;
		public Material TranperentSampleMaterial;
		public ParticleSystem coinParticle;
		public ParticleSystem StarParticleSys;
		public ParticleSystem RewardParticleSys;
		public ParticleSystem RewardParticleSysCharacter;
		public GameObject StarParticleTrail;
		public GameObject splashLight;
		public GameObject WallCollider1;
		public GameObject WallCollider2;
	}

	[System.Serializable]
	public class Panel_Gameplay {
		public Camera Maincam;
		public Camera HUDCam;
		public CamFollow eggeCamFlw;
		public UILabel score;
		// Sits on the score label: while enabled the label shows the tutorial text.
		public UILocalize scoreloc;
		public UILabel coin;
		public TweenScale coinTween;
		public UILabel bonusIndicator;
		public TweenAlpha bonusIndicator_ta;
		public TweenPosition bonusIndicator_tp;
		public UISlider bonusSlider;
		public UISprite sprBonusSlider;
		public TweenScale tweenSclaeBonusSlider;
		public GameObject _2xlabel;
		public UILabel earn_Rewardlbl1;
		public UILabel earn_Rewardlbl2;
		public UILabel gift_Rewardlbl1;
		public GameObject VideoEarnButton;
		public GameObject RewardButton;
		public GameObject CharacterUnlockButton;
		public GameObject PrizeBtn;
		public GameObject PrizeEarnBtn;
		public TweenScale characterbtnTweenScale;
		public UISprite mainmenu_videoearn_Coinsprite;
		public UISprite mainmenu_videoearn_Coinsprite2;
		public UISprite mainmenu_videoearn_Coinsprite3;
		public UISprite coinSprite1_TopRight;
		public UISprite coinSprite2_UnlockBtn;
		public UISprite coinSprite3_RewaredBtn;
		public UISprite coinSprite3_PrizeRewaredBtn;
		public UISprite coinSprite3_CharacterSelection;
		// A full-screen sprite over everything, faded out by its own TweenAlpha.
		public UISprite cameraFade;
		public TweenAlpha cameraFadeTween;
	}

	[System.Serializable]
	public class Panel_Gameover {
		public UILabel HighScore;
		public UILabel bestscore_Label;
	}

	[System.Serializable]
	public class Panel_Setting {
		public GameObject MusicOn;
		public GameObject MusicOff;
		public GameObject soundOn;
		public GameObject soundOff;
		public GameObject RemoveAd;
	}

	[System.Serializable]
	public class Panel_Optimization {
		public GameObject GraphicsQualityButton;
		public GameObject GQ_DefaultCheckmark;
		public GameObject GQ_LowCheckmark;
		public GameObject ParticleSetup;
		public GameObject AndroidGradient;
		public GameObject[] AndroidSetMinus;
	}

	[System.Serializable]
	public class Panel_Characters {
		public GameObject characterWindow;
		public UISprite cubeSprite;
	}

	[System.Serializable]
	public class Panel_PreviewCharacters {
		public GameObject window;
		// One per character, in character order; Characters_cls counts the characters from it.
		public GameObject[] characters;
	}

	[System.Serializable]
	public class Panel_iTweenObj {
		public GameObject gameplay_Score;
		public GameObject gameplay_ExtraButton;
		public GameObject gameplay_MainMenu;
	}

	public Panel_3D _3d;
	public Panel_Gameplay gameplay;
	public Panel_Gameover gameover;
	public Panel_Setting setting;
	public Panel_Optimization optimization;
	public Panel_Characters characters;
	public Panel_PreviewCharacters previewCharacters;
	public Panel_iTweenObj iTweenObj;

	void Awake(){
		_instance = this;
	}

	void Update(){
		// The slider eases toward the streak factor, which runs from 0 to 100 and can briefly
		// leave that range.
		float target = Mathf.Clamp01(GameLogic.bonusSliderFactor/100f);
		// Each frame closes 5 × deltaTime of the remaining gap, about 8% at 60 fps, so the bar
		// eases rather than jumps. A factor of 150 still only fills it to 1.
		GameLogic.bonuseSlider_TempValue = Mathf.Lerp(GameLogic.bonuseSlider_TempValue,target,Time.deltaTime*5f);
		gameplay.bonusSlider.value = GameLogic.bonuseSlider_TempValue;
	}

	public void CoinUpdate(){
		gameplay.coin.text = GameData.coinCount.ToString();
	}

	public void ScoreUpdate(int score){
		// Disabling scoreloc makes the label show the number instead of the tutorial text.
		gameplay.scoreloc.enabled = false;
		gameplay.score.text = score.ToString();
		// The score has to exceed scoretoBeat strictly, so tying it does not set isScoreBeat.
		if(score>GameData.scoretoBeat)
			GameData.isScoreBeat = true;
	}

	public void GameOver(){
		// SaveHighScore is called before the label is written, so the label reads normalHighScore
		// after any save.
		if(GameData.isScoreBeat)
			GameLogic._instance.SaveHighScore();
		gameover.HighScore.text = GameData.normalHighScore.ToString();

		// Cancels a ShowSlider still pending from showDelaySlider, so the slider cannot reappear
		// after game over.
		CancelInvoke("ShowSlider");
		NGUITools.SetActiveSelf(gameplay.bonusSlider.gameObject,false);
	}

	public void DoCameraFade(float time, Color color){
		NGUITools.SetActiveSelf(gameplay.cameraFade.gameObject,true);
		// Alpha is forced to 1 whatever colour is passed, so every fade starts fully opaque.
		color.a = 1f;
		gameplay.cameraFade.color = color;

		TweenAlpha ta = gameplay.cameraFadeTween;
		ta.from = 1f;
		ta.to = 0f;
		ta.delay = 0f;
		ta.duration = time;
		// Resetting before PlayForward restarts the tween from alpha 1 even if an earlier fade was
		// still running.
		ta.ResetToBeginning();
		ta.PlayForward();
	}

	public void LowerPitchMusic(){
		AudioManager._instance.effect_AudioSource.pitch = 0.5f;
	}

	public void showDelaySlider(){
		// Invoke finds ShowSlider by name, so renaming that method breaks the delay.
		Invoke("ShowSlider",0.5f);
	}

	private void ShowSlider(){
		NGUITools.SetActiveSelf(gameplay.bonusSlider.gameObject,true);
	}

	public void ResetNotification(){
		NGUITools.SetActiveSelf(gameplay.PrizeEarnBtn,false);
	}

	public void intitialExtraButtonTween(){
		// Moves ExtraButton to local (0, −150, 0) over 0.9 s with an elastic overshoot.
		iTween.MoveTo(iTweenObj.gameplay_ExtraButton,iTween.Hash("position",new Vector3(0f,-150f,0f),"time",0.9f,
		                                                          "delay",0f,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));
	}

	public void initialMenuITween(){
		// Moves MainMenu to local (0, −330, 0) with the same timing and easing as the extra
		// buttons.
		iTween.MoveTo(iTweenObj.gameplay_MainMenu,iTween.Hash("position",new Vector3(0f,-330f,0f),"time",0.9f,
		                                                       "delay",0f,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));
	}
}
