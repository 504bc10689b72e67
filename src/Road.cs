/*
 * Moves one road of pillars sideways each frame and wraps it. Down roads travel toward negative x
 * and jump from below -229 back to 79; Up roads travel the other way and wrap from above 79 to
 * -229. Each wrap starts the Randomize coroutine, which rerolls every pillar's width and bonus in
 * turn. The speed is the road's own speed multiplied by the static GlobalSpeed and GlobalFactor,
 * which PlayerControll changes.
 */
using UnityEngine;
using System.Collections;

public class Road : MonoBehaviour {

	public enum Direction{
		Down,
		Up
	}

	public static float[] Range_speed;
	public static Vector3 leftDir;

	public Direction direction;
	public float speed = 15;
	public int speed_dir = 1;
	private Transform localTransferm;
	
	public Pillar[] childPillar;
	
	
	public static float GlobalFactor = 0.75f;
	public static float GlobalSpeed = 1;
	public static float Range1_speed = 19;
	public static float Range2_speed = 26;
	
	void Awake(){
		leftDir = new Vector3(-1,0,0);
		Range_speed = new float[3];
		Range_speed[0] = 21;
		Range_speed[1] = 24;
		Range_speed[2] = 27;
		// Gives each pillar its array position, so index 0 marks the road's first pillar, which
		// Pillar always makes medium width.
		Indexing();
	}
	
	
	
	void Start () {
		localTransferm = transform;
		
		if(direction == Direction.Up){
			speed_dir = -1;
		}
	}
	
	void Indexing(){
		for(int n = 0 ; n < childPillar.Length ; n++){
			childPillar[n].index = n;
		}
	}
	
	IEnumerator Randomize(){
		for(int n = 0 ; n < childPillar.Length  ; n++){
			childPillar[n].index = n;
			childPillar[n].NewRandomize();
			// Two end-of-frame waits between pillars spread the rerolls over several frames; the
			// pillars are still rerolled in array order, which the per-row run counters in Pillar
			// rely on.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	
	void Update () {
		if(speed_dir == 1){
			if(localTransferm.localPosition.x < -229){
				Vector3 pos = localTransferm.localPosition;
				pos.x = 79;
				localTransferm.localPosition = pos;
				
				StartCoroutine(Randomize());
			}
		}else if(speed_dir == -1){
			if(localTransferm.localPosition.x > 79){
				Vector3 pos = localTransferm.localPosition;
				pos.x = -229;
				localTransferm.localPosition = pos;
				
				StartCoroutine(Randomize());
			}
		}
		
		// For example, speed 15 with GlobalSpeed 1 and GlobalFactor 0.75 moves the road 11.25
		// units per second, while GlobalSpeed 0 freezes it.
		localTransferm.Translate(leftDir * Time.smoothDeltaTime * speed_dir * speed * GlobalSpeed * GlobalFactor);
		
	}
}
