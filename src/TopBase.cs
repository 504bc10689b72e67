/*
 * Gives this object's renderer one of four pillar materials at random, never the index chosen by
 * the last call on any TopBase.
 */
using UnityEngine;

public class TopBase : MonoBehaviour {

	public Color targetColor = Color.white;
    public static int prevIndex = -1;
	public void MakeVertexColor(){

        int index = Random.Range(0, 4);
        
    
        while (prevIndex == index)
        {
            index = Random.Range(0, 4);
        }
        prevIndex = index;
        renderer.material = NGUI_Manager._instance._3d.PillarMaterial[index];
    }
	
}
