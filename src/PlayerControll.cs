/*
 * Controls the player. A tap starts a jump that detaches it from the current pillar and plays
 * position and rotation tweens with gravity on; a collision with a Pillar then decides the
 * landing. A landing inside the pillar's x bounds scores, reparents the player under that pillar
 * so it rides with the road, and allows jumping again. A landing beyond either edge, or hitting a
 * wall, drop zone or game-over collider, ends the run. During a bonus streak, RandomColor and
 * OnColorCompleted chain iTween color tweens, applied through OnColorUpdated, until
 * BonusStreakOver stops them.
 */
using UnityEngine;
using System.Collections;

public class PlayerControll : MonoBehaviour {


	[HideInInspector]
	public Rigidbody rb;
	private TweenRotation tr;
	private TweenPosition parent_tp;
	private TweenPosition tp;
	private Transform Bound_trans;
	private Vector3 startpos = new Vector3();
	public static Material currentMaterial; 
	private Transform grandParent;
	private Transform parentTransform;
	private Transform localTranferm;
	public Pillar currentPill;
	public static GameObject currentBonusSmall;
	public static int CurrentBonusColor = 0;
    public static  bool isJumpAvailable = true;
	public static  bool isLanded = false;
	public static  bool isbonusStreak = false;
	public static bool isNegativeMode = false;
	public static int currentRow = 1;
	public static int fastcount = 0;
	public static Material playerMaterial;
	public static Vector3 stuckPos = Vector3.zero;

	public TrailRenderer trail;
	public static Vector3 NormalGravity = new Vector3(0,-55,0);
	public static Vector3 HigherGravity = new Vector3(0,-150,0);
	RigidbodyConstraints freemode;
	RigidbodyConstraints fallMode;
	Vector3 camstartPos;


	void Start () {
		// This freezes x and z movement and all rotation, leaving only vertical fall; it is
		// applied when the player hits the game-over collider.
		freemode = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		startpos = transform.localPosition;
		tp = GetComponent<TweenPosition> ();
		parent_tp = transform.parent.GetComponent<TweenPosition>();
		tr = GetComponent<TweenRotation>();
		rb = GetComponent<Rigidbody>();
		localTranferm = transform;
		parentTransform = transform.parent;
		Bound_trans = transform.parent.transform.parent;
		grandParent = transform.parent.parent;
		camstartPos = NGUI_Manager._instance.gameplay.Maincam.transform.localPosition;
		// Because this is the shared material, color changes reach every renderer using it.
		playerMaterial = GetComponent<MeshRenderer>().sharedMaterial as Material;
		playerMaterial.color = GameData.shapeColors[0];
		Physics.gravity = NormalGravity;
	}
	
	public void ResetPlayer(){

		collider.enabled = true;

		currentBonusSmall = null;
		Physics.gravity = NormalGravity;
		rb.isKinematic = true;
		collider.isTrigger = false;



		// The player starts from its Start position, but with x at the static base's tween end
		// point and z 28 beyond it.
		Vector3 temp = startpos;
		temp.z = NGUI_Manager._instance._3d.staticBase.to.z + 28;
		temp.x = NGUI_Manager._instance._3d.staticBase.to.x;
		transform.localPosition =  temp;
		



		transform.localRotation = Quaternion.identity;
		transform.parent.localPosition = Vector3.zero;
		NGUI_Manager._instance._3d.playerParentTween.ResetToBeginning();
		NGUI_Manager._instance._3d.playerParentTween.PlayForward();




	}

	void DestoryColorItween(){
		// Destroys every iTween component on this object, so a new color tween never runs
		// alongside an old one.
		iTween[] temp = GetComponents<iTween>();

		foreach(iTween _t in temp){
			Destroy(_t);
		}
	}

	public void MakeScaleGameOver(){
		rb.useGravity = true;
		rb.isKinematic = false;
		isJumpAvailable = false;
		rb.constraints = RigidbodyConstraints.None;
		// The world position is saved before reparenting to Bound_trans and restored after, so
		// changing the parent does not move the player on screen.
		Vector3 pos = transform.position;
		transform.parent.parent = Bound_trans;
		transform.parent.localPosition = Vector3.zero;
		transform.position = pos;

	}

	public void BonusStreakOver(){
		NGUITools.SetActiveSelf(NGUI_Manager._instance.gameplay._2xlabel, false);
	
		NGUI_Manager._instance.gameplay.sprBonusSlider.color = Color.white;
		NGUI_Manager._instance._3d.StarParticleTrail.SetActive(false);
		NGUI_Manager._instance.gameplay.tweenSclaeBonusSlider.enabled = false;
		NGUI_Manager._instance.gameplay.bonusSlider.transform.localScale = Vector3.one;

		// Resets the bonus slider state and sets bonus_Time back to 6.
		GameLogic.bonuseSlider_TempValue = 0;
		GameLogic.bonusSliderFactor = 0;
		GameLogic.bonus_Time = 6;

		// The color tweens are stopped and removed before the base colors are restored, so no
		// further OnColorUpdated call repaints the player afterwards.
		iTween.Stop(gameObject);
		DestoryColorItween();
		
		playerMaterial.color = GameData.shapeColors[0];
		currentMaterial.color = Color.white;
		Characters_cls.instance.ResetMaterial();

	}

	public void RandomColor(){
		// This is captured before the index advances, so the tween runs from the current
		// background color to the next one.
		Color orginalColor = GameData.BGColors[GameData.currentColor];



		GameData.currentColor ++;
		CurrentBonusColor ++;
		
		DestoryColorItween();

		// Both indices wrap to 0 at the end of BGColors; e.g. with 5 colors, index 4 advances to 5
		// and becomes 0.
		if(CurrentBonusColor == GameData.BGColors.Length ){
			CurrentBonusColor = 0;
		}
		
		if(GameData.currentColor == GameData.BGColors.Length){
			GameData.currentColor = 0;
		}
		
		Color newColor = GameData.BGColors[GameData.currentColor];

		newColor = RDGlobal.Color_DarkenLight(newColor , 0.25f);

		Hashtable tweenColor = new Hashtable();
		tweenColor.Add("from", orginalColor);
		tweenColor.Add("to", newColor);
		tweenColor.Add("time" , 0.15f);
		
		// The tween ping-pongs between the old and new color every 0.15 seconds; OnColorUpdated
		// applies each value, and OnColorCompleted is registered as the callback that builds the
		// next step.
		tweenColor.Add("looptype", iTween.LoopType.pingPong);
		tweenColor.Add("onupdate", "OnColorUpdated");
		tweenColor.Add("oncomplete", "OnColorCompleted");
		iTween.ValueTo(gameObject, tweenColor);
	}
	
	
	
	
	/// <summary>
	/// Only CurrentBonusColor advances here, so the background index stays where RandomColor left
	/// it while the streak keeps cycling colors.
	/// </summary>
	void OnColorCompleted(){

		DestoryColorItween();

		Color orginalColor = GameData.BGColors[CurrentBonusColor];
		CurrentBonusColor ++;
		
		if( CurrentBonusColor == GameData.BGColors.Length){
			CurrentBonusColor = 0;
		}
		
		Color newColor = GameData.BGColors[CurrentBonusColor];

		newColor = RDGlobal.Color_DarkenLight(newColor , 2);


		Hashtable tweenColor = new Hashtable();
		tweenColor.Add("from", orginalColor);
		tweenColor.Add("to", newColor);
		tweenColor.Add("time" , 0.15f);
		
		
		tweenColor.Add("looptype", iTween.LoopType.pingPong);
		tweenColor.Add("onupdate", "OnColorUpdated");
		tweenColor.Add("oncomplete", "OnColorCompleted");
		iTween.ValueTo(gameObject, tweenColor);
	}
	
	/// <summary>
	/// The player material, the current material and the bonus slider sprite all take the tweened
	/// color; character 28 also gets four varied copies for its extra materials.
	/// </summary>
	void OnColorUpdated(Color color){
		playerMaterial.color = color;
		currentMaterial.color = color;

		if(Characters_cls.currentSelected == 28){

			Characters_cls.instance.sMat_29_1.color = RDGlobal.Color_Random(color,0.9f);
			Characters_cls.instance.sMat_29_2.color = RDGlobal.Color_Random(color,0.8f);
			Characters_cls.instance.sMat_29_3.color = RDGlobal.Color_Random(color,0.5f);
			Characters_cls.instance.sMat_29_4.color = RDGlobal.Color_Random(color,0.65f);
		}

		NGUI_Manager._instance.gameplay.sprBonusSlider.color = color;
	}
	
	void ShowScoreEffect(){
		// Projects the player's world position through the main camera to the screen, then back
		// through the HUD camera, so the score popup appears over the player.
		Vector3 pos = NGUI_Manager._instance.gameplay.Maincam.WorldToScreenPoint(transform.position);
		Vector3 finalPos =  NGUI_Manager._instance.gameplay.HUDCam.ScreenToWorldPoint(new Vector3(pos.x , pos.y , 0));
		
		NGUI_Manager._instance.gameplay.bonusIndicator_ta.gameObject.transform.position = finalPos;

		// The popup text matches the points added in OnCollisionEnter: 1 + BonuseSequence, doubled
		// during a streak.
		if(isbonusStreak){
			NGUI_Manager._instance.gameplay.bonusIndicator.text = "+" + ((1+GameData.BonuseSequence)*2).ToString();
		}else{
			
			NGUI_Manager._instance.gameplay.bonusIndicator.text = "+" + (1+GameData.BonuseSequence).ToString();
		}
		
		Vector3 tranform = NGUI_Manager._instance.gameplay.bonusIndicator_ta.gameObject.transform.localPosition;
		// The popup slides upward from 50 to 150 units above its anchor.
		NGUI_Manager._instance.gameplay.bonusIndicator_tp.from.Set(tranform.x , tranform.y + 50 , tranform.z);
		NGUI_Manager._instance.gameplay.bonusIndicator_tp.to.Set(tranform.x , tranform.y + 150 , tranform.z);
		NGUI_Manager._instance.gameplay.bonusIndicator_tp.ResetToBeginning();
		NGUI_Manager._instance.gameplay.bonusIndicator_tp.PlayForward();
		
		
		NGUI_Manager._instance.gameplay.bonusIndicator_ta.ResetToBeginning();
		NGUI_Manager._instance.gameplay.bonusIndicator_ta.PlayForward();
	}
	
	void ResetRoadSpeed(){
		Road.GlobalSpeed = 1;
	}
	
	void HideSplashlight(){
		NGUI_Manager._instance._3d.splashLight.SetActive(false);
	}

	public void GetBonus(){
		GameData.coinCount++;
	}
	
	void OnCollisionEnter(Collision col){

        // On a game-over collision, trigger mode lets the player pass through and freemode allows
        // only vertical movement.
        if (col.gameObject.name == "gameoverCol")
        {
            trail.enabled = false;
            collider.isTrigger = true;
            rb.constraints = freemode;
            GameLogic._instance.GameOver();
            return;
        }

	// A landing counts only while the run is started; a miss sets isStarted to false, so later
	// contacts during the same fall are ignored.
	if(col.gameObject.tag == "Pillar" && GameData.isStarted){
			// The road speeds up by 0.04 per landing while below 1: from 0.75, six landings give
			// 0.99 and the seventh gives 1.03, after which it stops rising.
			if(Road.GlobalFactor < 1){
				Road.GlobalFactor += 0.04f;
			}
			
			Pillar p = col.gameObject.GetComponent<Pillar>();

			currentBonusSmall = p.obj_BonusSmall;
	
			// Physics is switched off on contact; it comes back on either through a miss below or
			// through the next jump.
			rb.useGravity = false;
			rb.isKinematic = true;
			currentPill = p;
			p.pushEffect();


			// If the player's center is left of the pillar's left edge or right of its right edge,
			// the landing is a miss. The road stops, gravity rises to HigherGravity, constraints
			// are cleared, and a push of 800 sideways and 500 down knocks the player off that
			// side.
			if(localTranferm.position.x < col.collider.bounds.min.x ){
				Road.GlobalSpeed = 0;
				Physics.gravity = HigherGravity;
				
				GameData.isStarted = false;
				rb.useGravity = true;
				rb.isKinematic = false;
				rb.constraints = RigidbodyConstraints.None;
				
				rb.AddForce(new Vector3(-800,-500,0));
				return;
			}else if(localTranferm.position.x > col.collider.bounds.max.x){
				Road.GlobalSpeed = 0;
				Physics.gravity = HigherGravity;
				
				GameData.isStarted = false;
				rb.useGravity = true;
				rb.isKinematic = false;
				rb.constraints = RigidbodyConstraints.None;
				
				rb.AddForce(new Vector3(800,-500,0));
				return;
			}
			
			currentRow = p.RowIndex;

			playerMaterial.color = Color.white;
			
			NGUI_Manager._instance._3d.splashLight.SetActive(true);
			// The splash light is parented to the pillar just above its top, flattened, and hidden
			// again after 0.1 seconds.
			NGUI_Manager._instance._3d.splashLight.transform.parent = p.gameObject.transform;
			NGUI_Manager._instance._3d.splashLight.transform.localPosition = new Vector3(0,0.501f,0);
			NGUI_Manager._instance._3d.splashLight.transform.localScale = new Vector3(1.48f,0.000097f,1.22f);
			Invoke("HideSplashlight" , 0.1f);


			
			if(p.currentscale == 1){
				AudioManager._instance.Play_Effect_SmallPlatfrom();
			}else if(p.currentscale == 2){
				AudioManager._instance.Play_Effect_MediumPlatfrom();
			}else if(p.currentscale == 3){
				AudioManager._instance.Play_Effect_LargePlatfrom();
			}
			
			
			// Points per landing are 1, plus 1 in a streak, plus BonuseSequence = 3 − currentscale
			// (small 2, medium 1, large 0), with BonuseSequence doubled in a streak. For example,
			// a small pillar in a streak gives 1+1+2+2 = 6, and a large pillar outside a streak
			// gives 1.
			GameData.currentScore ++;
			
			if(isbonusStreak){
				GameData.currentScore++;
			}
			
			GameData.BonuseSequence = 3 - p.currentscale;
			GameData.currentScore += GameData.BonuseSequence;

			if(isbonusStreak){
				GameData.currentScore += GameData.BonuseSequence;
			}
	
			

			Invoke("ShowScoreEffect" , 0.1f);

			
			NGUI_Manager._instance.ScoreUpdate(GameData.currentScore);

			
			// Moving the player's parent under the pillar makes the player ride with the road; the
			// heights 0.424607 and 9.53 seat it on the pillar top.
			transform.parent.parent = col.gameObject.transform;
			Vector3 pos = transform.parent.localPosition;
			pos.y = 0.424607f;
			transform.parent.localPosition = pos;

			
			Vector3 localTempPos = localTranferm.localPosition;
			localTempPos.z = tp.to.z;
			localTempPos.y = 9.53f;
			localTranferm.localPosition = localTempPos;
			
			// Both tweens are disabled so they stop driving the position while the player rides
			// the pillar.
			tp.enabled = false;
			parent_tp.enabled = false;
			

			GameLogic._instance.MoveSuccess();
			// Jumping becomes possible again only after a successful landing.
			isJumpAvailable = true;
			
		}
	}

	void OnTriggerEnter(Collider col){

		// In a drop zone the road halts for 0.4 seconds, after which ResetRoadSpeed sets
		// GlobalSpeed back to 1; meanwhile stronger gravity and trigger mode let the player fall
		// through.
		if(col.gameObject.name == "DropSound"){
			trail.enabled = false;
			stuckPos = localTranferm.localPosition;
			Road.GlobalSpeed = 0;
			Invoke("ResetRoadSpeed" , 0.4f);
			NGUI_Manager._instance.LowerPitchMusic();

			Physics.gravity = HigherGravity;
			
			
			GameData.isStarted = false;

			collider.isTrigger = true;
			AudioManager._instance.Play_Effect_Drop();


		}else if(col.gameObject.name == "WallCollider"){
			// Wall hits count only during a run; the player is moved out of view to 5000 on y,
			// both cameras shake, and the game ends.
			if(!GameData.isStarted){
				return;
			}


			trail.enabled = false;
			collider.enabled = false;
			
			isJumpAvailable = false;
			localTranferm.localPosition = new Vector3(0,5000,0);
			
			
			NGUI_Manager._instance.LowerPitchMusic();
			AudioManager._instance.Play_Effect_Collision();
			
			transform.parent.parent = Bound_trans;
			transform.parent = null;
			transform.parent = parentTransform;
			
			
			iTween.ShakeRotation(NGUI_Manager._instance.gameplay.Maincam.gameObject, new Vector3(0,0,2),.55f);
			iTween.ShakeRotation(NGUI_Manager._instance.gameplay.HUDCam.gameObject, new Vector3(0,0,2),.55f);
			GameLogic._instance.GameOver();


		}else if(col.gameObject.name == "gameoverCol"){

			


			trail.enabled = false;
			collider.isTrigger = true;
			rb.constraints = freemode;
			GameLogic._instance.GameOver();

		}
	}

	void DisablTrail(){
		trail.enabled = false;
	}

	void MakeJump(){
		NGUI_Manager._instance._3d.splashLight.SetActive(false);
		
		// On the first jump of a run (score 0), the camera follow is disabled and the static base
		// moves 70 units forward in z over 1 second, after 0.35 seconds; then the delay slider is
		// shown. Later jumps sink the pillar being left.
		if(GameData.currentScore == 0){
		
			NGUI_Manager._instance.gameplay.eggeCamFlw.enabled = false;
			TweenPosition tpCam = NGUI_Manager._instance._3d.staticBase;
			Vector3 from = tpCam.transform.localPosition;
			Vector3 to = from + new Vector3(0,0,70);
			tpCam.from = from;
			tpCam.to = to;
			tpCam.ResetToBeginning();
			tpCam.delay = 0.35f;
			tpCam.duration = 1.0f;
			tpCam.PlayForward();

			NGUI_Manager._instance.showDelaySlider();
			
		}else if(currentPill != null){
			currentPill.pushEffect();
		}
		
		GameLogic.jumpCount++;
		
		isLanded = false;
		isJumpAvailable = false;
		// Reparenting to Bound_trans and restoring the world position means leaving the pillar
		// does not shift the player.
		Vector3 pos = transform.position;
		transform.parent.parent = Bound_trans;
		transform.parent = null;
		transform.parent = parentTransform;
		transform.parent.localPosition = Vector3.zero;
		
		transform.position = pos;
		
		
		Vector3 temp = localTranferm.localPosition;
		// The jump tween moves the player 12 units toward negative z at height 9.47, while the
		// parent and rotation tweens restart alongside it.
		tp.from.Set(temp.x,9.47f , transform.localPosition.z);
		tp.to.Set(temp.x , 9.47f , transform.localPosition.z - 12);
		tp.ResetToBeginning();
		parent_tp.ResetToBeginning();
		
		tp.PlayForward();
		parent_tp.PlayForward();
		
		tr.ResetToBeginning();
		tr.PlayForward();
		
		// Gravity is turned on so the jump ends in a fall onto the next pillar or into a game-over
		// collider.
		rb.isKinematic = false;
		rb.useGravity = true;
	}



	// Update is called once per frame
	void Update () {
		if(localTranferm.parent != null){
			localTranferm.parent.localScale = localTranferm.parent.localScale ;
		}

		// Input is ignored before the run starts; a left-button press jumps only while
		// isJumpAvailable is set, which MakeJump clears and a landing restores.
		if(!GameData.isStarted) return;
		if(Input.GetMouseButtonDown(0)){
			if(isJumpAvailable){
				MakeJump();
			}
		}
	}
}
