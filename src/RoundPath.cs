/*
 * Moves this object each frame along an ellipse around center in its parent's space, advancing the
 * angle by speed radians per second.
 */
using UnityEngine;

public class RoundPath : MonoBehaviour {

	float angle = 0;
	public Vector3 center = new Vector3(0,1,0);
	public float radiusA = 5f;
	public float radiusB = 10f;
	public float speed = 1f;
	Transform localtrasnferm;
	// Use this for initialization
	void Start () {
		localtrasnferm = transform;
	}
	
	// Update is called once per frame
	void Update () {
		angle += speed * Time.deltaTime;
		float xx = radiusA * Mathf.Cos(angle);
		float zz = radiusB * Mathf.Sin(angle);
		// zz goes into the Y component, so radiusB sets the vertical reach and radiusA the
		// horizontal.
		localtrasnferm.localPosition = center + new Vector3(xx, zz ,0);
	}
}
