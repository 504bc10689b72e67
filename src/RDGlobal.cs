/*
 * Static helpers that scale a color's RGB channels by one factor and force the result fully
 * opaque.
 */
using UnityEngine;

public class RDGlobal : MonoBehaviour
{

		public static Color Color_DarkenLight (Color col, float amount)
		{
				// Channels are not clamped here, so an amount above 1 can push them past 1.
				Color colA = new Color (col.r * amount, col.g * amount, col.b * amount, 1);
				return colA;
		}

		public static Color Color_Random (Color col, float amount)
		{
				Color colA = new Color (col.r * amount, col.g * amount, col.b * amount, 1);
				return colA;
		}
		public static Color32 Color_DarkenLight (Color32 col, float amount)
		{
				// Each product is clamped to 0–255 before the byte cast; for example, r=200 at
				// amount 1.5 gives 300, which is stored as 255.
				Color32 colA = new Color32 ((byte)Mathf.Clamp (col.r * amount, 0, 255), (byte)Mathf.Clamp (col.g * amount, 0, 255), (byte)Mathf.Clamp (col.b * amount, 0, 255), 255);
				return colA;
		}

}
