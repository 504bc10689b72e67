/*
 * Drives a decorative UI particle sprite in one of three modes. Big and Small particles get a
 * random size, position and looping alpha pulse in Start. They also subscribe to
 * GameLogic._onRestart, so each restart rerolls their size, alpha range and position through
 * Randomize. FireStar particles instead run fireStar on a repeating timer, which shoots the sprite
 * along a random short path while fading it out. The TweenAlpha on the same object is used by
 * every mode, and FireStar also needs a TweenPosition.
 */
using UnityEngine;

public class ParticleForce : MonoBehaviour {

	public enum ParticleType{
		Big,
		Small,
		FireStar
	}

	public ParticleType particleType;
	private float timer;
	private float NextDesireTimer = 2;
	private Vector3 currentDir;
	private Transform parTransform;
	private TweenAlpha ta;
	private TweenPosition tp;
	private UISprite spr;


		
	void  Start(){
		parTransform = transform;
		ta = GetComponent<TweenAlpha>();

		if(particleType == ParticleType.Big || particleType == ParticleType.Small){
			float screenFactor;
			
			screenFactor = 1f;
			
			if(particleType == ParticleType.Big){
				ta.from = 0.55f;
				ta.to = 1;
				screenFactor = Random.Range(0.6f , 0.7f);
			}else{
				ta.from = 0.25f;
				ta.to = 0.75f;
				screenFactor = Random.Range(0.5f , 0.6f);		
			}
			
			// This uses the integer overload, so the delay is 1, 2 or 3 seconds; the duration uses
			// the float overload and can be any value from 0.6 to 1.5.
			ta.delay = Random.Range(1,4);
			ta.duration = Random.Range(.6f,1.5f);
			ta.Play();
			
			parTransform.localScale = new Vector3(screenFactor,screenFactor , screenFactor) * 1f;
			parTransform.localPosition = new Vector3(Random.Range(-300f , 300f) , Random.Range(-333f,333f) , 0 );
			
			GameLogic._onRestart += Randomize;
		}


		if(particleType == ParticleType.FireStar){
			tp = GetComponent<TweenPosition>();
			// The first shot comes after 0 or 1 second (integer overload), then repeats at an
			// interval between 8 and 10 seconds, chosen once here.
			InvokeRepeating("fireStar" ,  Random.Range(0,2) , Random.Range(8f,10f));
		}

	}

	void OnDestroy(){
		// This runs for every type; removing a handler that was never added leaves a C# event
		// unchanged.
		GameLogic._onRestart -= Randomize;
	}

	void fireStar(){
		// The integer overload excludes the upper bound, so n is 2, 3 or 4; each of those cases
		// picks a start high on the screen and an end near the middle.
		int n = Random.Range(2,5);
	

		Vector3 from = Vector3.zero;
		Vector3 to = Vector3.zero;

		if(n==0){
			from = new Vector3(Random.Range(-600 , -400) , Random.Range(200,300) , 0);
			to = new Vector3(Random.Range(-200 , 150) , 0 ,0);
		}else if(n==1){
			from = new Vector3(Random.Range(600 , 400) , Random.Range(450,500) ,0);
			to = new Vector3(Random.Range(-200 , 100) , 0,0);
		}else if(n==2){
			from = new Vector3(Random.Range(-50,50) , Random.Range(400,500) ,0);
			to = new Vector3(Random.Range(40,80) , Random.Range(-104,-60) ,0);
		}else if(n==3){
			from = new Vector3(Random.Range(-400,-351) , Random.Range(166,350) ,0);
			to = new Vector3(Random.Range(40,80) ,Random.Range(-104,-60) , 0);
		}else if(n==4){
			from = new Vector3(Random.Range(-192,-200) , Random.Range(351,400) ,0);
			to = new Vector3(Random.Range(40,80) , Random.Range(-104,-60) ,0);
		}

		// This is the unsigned angle, 0 to 180 degrees, between +x and the vector pointing back
		// from the end to the start; used as the z rotation, it lines the sprite up with its
		// streak.
		float ang = Vector3.Angle(new Vector3(1,0,0) , from - to);
		parTransform.localRotation = Quaternion.Euler(0,0,ang);

		
		tp.from.Set(from.x , from.y , from.z);
		tp.to.Set(to.x , to.y , to.z);
		tp.ResetToBeginning();
		tp.PlayForward();
		
		// The fade is one-shot from fully opaque to invisible, so the star vanishes as it travels.
		ta.style = UITweener.Style.Once;
		ta.from = 1;
		ta.to = 0;
		ta.ResetToBeginning();
		ta.PlayForward();
		
		tp.delay = 0;
		ta.delay = 0;
		
		tp.duration = 0.35f;
		ta.duration = 0.35f;
	}



	/// <summary>
	/// Only scale, position and alpha endpoints are rerolled; the alpha tween keeps the delay and
	/// duration chosen in Start. The restart alpha ranges are lower than the Start ones, e.g. Big
	/// pulses between 0.45 and 0.75 instead of 0.55 and 1.
	/// </summary>
	void Randomize(){
		
		float screenFactor;

		screenFactor = 1f;
		
		if(particleType == ParticleType.Big){
			ta.from = 0.45f;
			ta.to = 0.75f;
			screenFactor = Random.Range(0.6f , 0.7f);
		}else if(particleType == ParticleType.Small){
			ta.from = 0.2f;
			ta.to = 0.55f;
			screenFactor = Random.Range(0.5f , 0.6f);		
		}
		

		parTransform.localScale = new Vector3(screenFactor,screenFactor , screenFactor) * 1f;
		parTransform.localPosition = new Vector3(Random.Range(-199f , 199f) , Random.Range(-356f,356f) , 0 );
		
	}
}
