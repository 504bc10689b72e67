/*
 * Overrides the UITexture fill to draw a two-colour vertical gradient. The widget's red tint
 * channel picks a colour pair as a numeric code. The rectangle and UV setup then feeds the base
 * Fill, with the chosen colours pushed onto the colour list first.
 */
using UnityEngine;

public class Gradient_UI_Texture : UITexture {

	[HideInInspector]
	public int index = 1;

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		// The red channel from 0 to 1 is scaled to 0 to 255 and truncated. The result is a code,
		// not a colour.
		index = (int)(mColor.r*255);
		Color32[]gradients = new Color32[5]{	new Color32(12,30,58,255),
												new Color32(27,19,50,255),
												new Color32(36,21,41,255),
												new Color32(11,28,32,255),
												new Color32(26,37,48,255)
		};
		Color32 bot = Color.black;
		Color32 top = Color.white;
		// Codes 1 to 5 step through the table: bottom is entry index-1 and top is the next entry,
		// with 5 wrapping to the first. For example, 2 gives bottom (27,19,50) and top (36,21,41).
		// Codes that match no branch keep a black bottom and a white top.
		if(index>0&&index<6)
		{
			bot = gradients[index-1];
			if(index==5) top = gradients[0];
			else top = gradients[index];
		}else if(index==11){
			bot = new Color32(0,0,0,90);
			top = new Color32(0,0,0,90);
		}else if(index ==100){
			bot = Color.black;
		   	top = Color.black;
		}else if(index == 16){
			bot = new Color32(0,0,0,255);
		  	top = new Color32(0,0,0,0);
		}else if(index == 17){
			bot = new Color32(0,0,0,225);
		  	top = new Color32(0,0,0,0);	
		}else if(index == 27){
			bot = new Color32(0,0,0,255);
		  	top = new Color32(0,0,0,30);																		
		}else if(index == 21){
			top = new Color32(4,4,4,255);
			bot = new Color32(4,4,4,255);
		}else if(index == 22){
			bot = new Color32(10,51,48,255);
			top = new Color32(13,13,13,255);
		}else if(index == 23){
			bot = new Color32(37,34,52,255);
			top = new Color32(13,13,13,255);
		}else if(index == 24){
			bot = new Color32(46,37,31,255);
			top = new Color32(13,13,13,255);	
		}else if(index == 31){
			bot = new Color32(12,25,43,255);
			top = new Color32(20,38,62,255);
		}else if(index == 32){
			bot = new Color32(20,38,62,255);
			top = new Color32(23,24,43,255);	
		}else if(index == 33){
			bot = new Color32(23,24,43,255);
			top = new Color32(20,38,62,255);	
		}else if(index == 34){
			bot = new Color32(20,38,62,255);
			top = new Color32(12,25,43,255);
		}

		Texture tex = mainTexture;
		// With no texture, nothing is emitted. The colour list has not been touched yet at this
		// point.
		if (tex == null) return;

		// Builds the sprite area in pixels from the normalized mRect. The inner rectangle is
		// shrunk by the border, and both rectangles are then converted back to 0 to 1 UV space.
		Rect outer = new Rect(mRect.x * tex.width, mRect.y * tex.height, tex.width * mRect.width, tex.height * mRect.height);

		Rect inner = outer;
		Vector4 b = border;

		inner.xMin += b.x;
		inner.yMin += b.y;
		inner.xMax -= b.z;
		inner.yMax -= b.w;

		float px = 1f / tex.width;
		float py = 1f / tex.height;

		outer.xMin *= px;
		outer.xMax *= px;
		outer.yMin *= py;
		outer.yMax *= py;

		inner.xMin *= px;
		inner.xMax *= px;
		inner.yMin *= py;
		inner.yMax *= py;

		// Four entries are added, top twice and then bottom twice, before Fill. After Fill, four
		// entries are removed from the end of the list.
		cols.Add(top);
		cols.Add(top);
		cols.Add(bot);
		cols.Add(bot);
		// Vertex count before filling, passed to onPostFill as the offset where this widget's
		// vertices start.
		var start = verts.size;

		Fill(verts, uvs, cols, outer, inner);
		cols.Remove(cols[cols.size-1]);
		cols.Remove(cols[cols.size-1]);
		cols.Remove(cols[cols.size-1]);
		cols.Remove(cols[cols.size-1]);
		if (onPostFill != null) onPostFill(this, start, verts, uvs, cols);
	}


}
