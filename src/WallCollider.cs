/*
 * Stores an integer dir, defaulting to -1, for other code to read.
 */
using UnityEngine;

public class WallCollider : MonoBehaviour {

    public int dir = -1;
	

}
