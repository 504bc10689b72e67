/*
 * Every frame, including in edit mode, repaints all vertex colours of this object's mesh with
 * newColor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class vertUpdate : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every instance. Each instance's Start rebuilds it.
	/// </summary>
	public static Color[] shapeColors;
	public Color newColor = Color.white;
	// Use this for initialization
	void Start () {
		shapeColors = new Color[4];
		shapeColors[0] = new Color32(65,148,255,255);
		shapeColors[1] = new Color32(246,72,147,255);
		shapeColors[2] = new Color32(160,95,255,255);
		shapeColors[3] = new Color32(83,226,104,255);
	}
	
	// Update is called once per frame
	void Update () {
		// The mesh property gives this renderer its own mesh instance to recolour.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Color[] colors = new Color[mesh.vertices.Length];
		for (int i = 0; i < mesh.vertices.Length; i++)
			colors[i] = newColor;
		mesh.colors = colors;
	
	}
}
