/*
 * Rescales a label for a resolution step. Awake records the label's starting scale and, if
 * present, its TweenScale end points; ChangeResolution multiplies them by 1, 2 or 4 and divides
 * the font size of 25 by the same factor.
 */
using UnityEngine;

public class RILabel : MonoBehaviour {
	private UILabel lbl;
	private TweenScale ts;
	
	private Vector3 in_Scale;
	private int in_FontSize = 25;

	private Vector3 in_tsTo;
	private Vector3 in_tsfrom;

	void Awake(){
		lbl = GetComponent<UILabel>();
		ts = GetComponent<TweenScale>();
		in_Scale = transform.localScale;
		if(ts != null){
			in_tsTo = ts.to;
			in_tsfrom = ts.from;
		}
	}
	
	
	/// <summary>
	/// Integer division gives font sizes 25, 12 and 6 for ResFactor 0, 1 and 2; any other value
	/// changes nothing. Scales are always taken from the cached originals, so repeated calls don't
	/// compound.
	/// </summary>
	void ChangeResolution(int ResFactor){
		if(ResFactor == 0){
			transform.localScale =  in_Scale;
			lbl.fontSize = in_FontSize;

			if(ts != null){
				ts.to = in_tsTo;
				ts.from = in_tsfrom;
			}

		}else if(ResFactor == 1){
			transform.localScale =  in_Scale * 2;
			lbl.fontSize = in_FontSize/2;
			
			if(ts != null){
				ts.to = in_tsTo * 2;
				ts.from = in_tsfrom * 2;
			}

		}else if(ResFactor == 2){
			transform.localScale =  in_Scale * 4;
			lbl.fontSize = in_FontSize/4;
			
			if(ts != null){
				ts.to = in_tsTo * 4;
				ts.from = in_tsfrom * 4;
			}
		}
	}
}
