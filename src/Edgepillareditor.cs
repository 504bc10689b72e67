/*
 * Runs in the editor as well as in play mode. Setting doACtion makes the next Update attach a
 * renamed copy of bonussmall to every Pillar in the scene, then clear the flag so this happens
 * once per toggle.
 */
using UnityEngine;
[ExecuteInEditMode]
public class Edgepillareditor : MonoBehaviour {

	public GameObject bonussmall;
	public bool doACtion = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(doACtion)
		{
			Pillar[]lines = GameObject.FindObjectsOfType<Pillar>();
			foreach(Pillar p in lines)
			{
				GameObject fcol1 = GameObject.Instantiate(bonussmall) as GameObject;
				fcol1.transform.parent = p.transform;
				fcol1.transform.localPosition = new Vector3(0, 0.51095f, 0);
				fcol1.transform.localRotation = Quaternion.Euler(0,0,0);

				// Width shrinks as the pillar's grandparent widens: a grandparent x-scale of 1.5
				// gives 0.2, and 3 gives 0.1. Each pillar needs a parent and a grandparent to
				// reach this line.
				float parentScalex = p.transform.parent.parent.localScale.x;
				float tmp = 0.2f*(1.5f/parentScalex);
				fcol1.name = "Bonussmall";
				fcol1.transform.localScale = new Vector3(tmp, 0.02f, 0.4f);
			}
			Debug.Log(lines.Length);
			// Clearing the flag stops a fresh set of copies being added every frame.
			doACtion = false;
		}
	}
}
