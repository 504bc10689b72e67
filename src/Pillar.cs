/*
 * Controls one platform pillar on a road. In Awake it finds its tween, render mesh, bonus objects,
 * row and road by walking up a fixed transform hierarchy, and registers for render-scale events.
 * NewRandomize, which Road runs when the road wraps, picks a small, medium or large width, records
 * it in currentscale for scoring, and may show a small bonus cube. Static per-row run counters
 * shared by all pillars limit how many pillars of the same extreme width come in a row. pushEffect
 * plays the sinking animation used when the player lands or jumps.
 */
using UnityEngine;

public class Pillar : MonoBehaviour {

	[HideInInspector]
	public GameObject parentObj;
	[HideInInspector]
	public TweenPosition tp;
	private Transform localTransform;
	public int index = 1;
	public static  int count = 0;
	private GameObject bonus;
	private GameObject grandParent;
	private GameObject Render;
	private Vector3 initialLocalpos;
	public int RowIndex;
	private TweenPosition parentTp;
	[HideInInspector]
	public GameObject obj_BonusSmall;
	[HideInInspector]
	public int currentscale = 1;
	public bool isbonusPillar = false;

	public static int _1Scale_Count; 
	public static int _2Scale_Count;
	public static int _3Scale_Count;
	/// <summary>
	/// Indexed by RowIndex - 1, so RowIndex must be 1 to 7; each entry holds how many consecutive
	/// pillars in that row got that width.
	/// </summary>
	public static int[] _1Scale_N;
	public static int[] _2Scale_N;
	public static int[] _3Scale_N;
	
	public static GameObject CurrentActive = null;
	private Road parentRoad;

	public bool isNegative = false;

	[HideInInspector]
	public TopBase tb;
	
	/// <summary>
	/// The assumed hierarchy is: the parent holds the TweenPosition and a Render child, the
	/// grandparent is the scaled body, the next level up has the Road and the level above that has
	/// the Row.
	/// </summary>
	void Awake(){
		_1Scale_N = new int[7];
		_2Scale_N = new int[7];
		_3Scale_N = new int[7];
		
		localTransform = transform;
		tp = localTransform.parent.GetComponent<TweenPosition>();
		bonus = localTransform.FindChild("Bonus").gameObject;
		parentObj = localTransform.parent.parent.gameObject;
		Render = localTransform.parent.FindChild("Render").gameObject;
		grandParent = localTransform.parent.parent.gameObject;
		initialLocalpos = transform.parent.parent.localPosition;
		parentTp = localTransform.parent.GetComponent<TweenPosition>();
		RowIndex = localTransform.parent.parent.parent.parent.GetComponent<Row>().RowIndex;
		parentRoad = localTransform.parent.parent.parent.GetComponent<Road>();
		
		obj_BonusSmall = transform.FindChild("Bonussmall").gameObject;
		obj_BonusSmall.SetActive(false);
		
		tb = bonus.GetComponent<TopBase>();
		
		GameLogic.onRenderScaleChange += ChangeRanderScale;
		GameLogic.onRenderScaleChangeNormal += ChangeRanderScaleNormal;
	}
	
	void OnDestroy(){
		GameLogic.onRenderScaleChange -= ChangeRanderScale;
		GameLogic.onRenderScaleChangeNormal -= ChangeRanderScaleNormal;
	}
	
	// Use this for initialization
	void Start () {	}
	
	/// <summary>
	/// Restarts the parent's tween and sets its end point 1.5 units down, with a duration of 0.45
	/// seconds.
	/// </summary>
	public void pushEffect(){
		parentTp.ResetToBeginning();
		parentTp.PlayForward();
		parentTp.to.Set(0, -1.5f, 0);
		parentTp.duration = 0.45f;
	}

	/// <summary>
	/// Normal render height is 3 on y; ChangeRanderScale flattens it to 2.
	/// </summary>
	void ChangeRanderScaleNormal(){
		Render.transform.localScale = new Vector3(3.5f, 3, 5);
	}
	
	void ChangeRanderScale(){
		Render.transform.localScale = new Vector3(3.5f, 2, 5);
	}
	
	/// <summary>
	/// Hides the bonus cube and re-enables its collider, so a cube shown later can be collected
	/// again.
	/// </summary>
	public void MakeNormalPillar(){
		obj_BonusSmall.collider.enabled = true;
		obj_BonusSmall.SetActive(false);
	}
	public void NewRandomize(){
		MakeNormalPillar();

		Vector3 randomScale = grandParent.transform.localScale;
		int scaleRandom = Random.Range(0,3);

		// After two small pillars in a row the draw narrows to 1 or 2 (medium or large), and after
		// two large it narrows to 0 or 1. This way neither extreme appears three times running;
		// e.g. a small count of 2 makes Random.Range(1,3) return 1 or 2.
		if(_1Scale_N[RowIndex - 1] == 2){
			scaleRandom = Random.Range(1,3);
		}
		if(_3Scale_N[RowIndex - 1] == 2){			
			scaleRandom = Random.Range(0,2);
		}
		
		// The first pillar on a road is always medium width.
		if(index == 0){
			scaleRandom = 1;
		}
		
		Vector3 localRandom = localTransform.parent.parent.localPosition;
		localRandom.x = Random.Range(initialLocalpos.x - 1.7f , initialLocalpos.x);

		// Choosing a width increments its counter and clears the other two, so the counters
		// measure the current run, not totals.
		if(scaleRandom == 0){
			randomScale.x = 0.7f;
			currentscale = 1;
			_1Scale_N[RowIndex - 1] ++;
			_2Scale_N[RowIndex - 1] = 0;
			_3Scale_N[RowIndex - 1] = 0;
		}else if(scaleRandom == 1){
			randomScale.x = 1.0f;
			currentscale = 2;
			_2Scale_N[RowIndex - 1] ++;
			_1Scale_N[RowIndex - 1] = 0;
			_3Scale_N[RowIndex - 1] = 0;
		}else if(scaleRandom == 2){
			randomScale.x = 1.4f;
			currentscale = 3;
			_3Scale_N[RowIndex - 1] ++;
			_1Scale_N[RowIndex - 1] = 0;
			_2Scale_N[RowIndex - 1] = 0;
		}
		
		if(scaleRandom == 2){
			localRandom.x = initialLocalpos.x;
		}
		localRandom.x = initialLocalpos.x;
		
		localTransform.parent.parent.localPosition = localRandom;
		grandParent.transform.localScale = randomScale;

		// The integer draw is 0 to 99, so a frequency of 30 shows the cube for 31 of the 100
		// values.
		if(Random.Range(0,100) <= GameData.Set_InGameCubeFrequency){
			obj_BonusSmall.SetActive(true);
			obj_BonusSmall.collider.enabled = true;
		}

		float s = grandParent.transform.localScale.x;
		// This divides by the body's x scale so the cube width times s stays 0.3: s = 0.7 gives
		// 0.43, s = 1.0 gives 0.3 and s = 1.4 gives 0.21.
		float smallest_Scale_mod = 0.2f * (1.5f / s);

        obj_BonusSmall.transform.localScale  = new Vector3(smallest_Scale_mod ,0.02f ,0.4f);
    }

    public void Tweenover()
    {
			Debug.Log("TweenOver");

	}
	
	public void PauseItween(){
		iTween.Pause(tp.gameObject);
	}

}
