/*
 * Holds a row index and its Road children; the three speed counters are static, so every Row
 * shares them.
 */
using UnityEngine;

public class Row : MonoBehaviour {

	public int RowIndex;
	public static int _3Speed_Count = 0;
	public static int _2Speed_Count = 0;
	public static int _1Speed_Count = 0;
	public Road[] childRoad;
}
