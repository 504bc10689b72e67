/*
 * Makes this object follow a target at a constant offset measured in Start, then deactivates
 * itself, so following happens only after something reactivates it.
 */
using UnityEngine;

public class starparticle : MonoBehaviour {

    private Transform localTransform;

    public Transform targetTransform;
    private Vector3 diff = new Vector3(0.2f, -0.9f, -1.9f);

	void Start () {
        localTransform = transform;


        // Replaces the field's default offset with the actual starting separation.
        diff = -localTransform.position + targetTransform.position;

        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void LateUpdate () {
        localTransform.position = targetTransform.position - diff;
	}
}
