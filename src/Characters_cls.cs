using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The characters: their materials, which ones are unlocked (saved in PlayerPrefs, the first
/// always) and the random unlock.
/// </summary>
public class Characters_cls : MonoBehaviour {

	public static Characters_cls instance;

	// Only char_price[2] is read: the price of a random unlock.
	public static int[] char_price = new int[]{0,100,100};
	public static int currentSelected = 0;

	public Material[] char_Material;

	// The four materials of character 28, recoloured during a bonus streak.
	public Material sMat_29_1;
	public Material sMat_29_2;
	public Material sMat_29_3;
	public Material sMat_29_4;

	private Color[] sMat_29_Colors;

	void Awake(){
		instance = this;
		sMat_29_Colors = new Color[]{sMat_29_1.color,sMat_29_2.color,sMat_29_3.color,sMat_29_4.color};
	}

	private bool IsUnlocked(int index){
		return index==0 || PlayerPrefs.GetInt("Char_Unlocked_"+index,0)==1;
	}

	private List<int> LockedCharacters(){
		List<int> locked = new List<int>();
		for (int i = 0; i < NGUI_Manager._instance.previewCharacters.characters.Length; i++) {
			if(!IsUnlocked(i))
				locked.Add(i);
		}
		return locked;
	}

	public bool isUnlockAvailable(){
		return GameData.coinCount>=char_price[2] && LockedCharacters().Count>0;
	}

	/// <summary>
	/// Unlocks a random locked character, saves it and returns its index.
	/// </summary>
	public int FindRandomCharacter(){
		List<int> locked = LockedCharacters();
		int index = locked[Random.Range(0,locked.Count)];
		PlayerPrefs.SetInt("Char_Unlocked_"+index,1);
		return index;
	}

	public void CheckForUnlock(){
		// Only starts the pulse; GameOver stops it before calling this.
		if(isUnlockAvailable())
			NGUI_Manager._instance.gameplay.characterbtnTweenScale.enabled = true;
	}

	public void ResetMaterial(){
		sMat_29_1.color = sMat_29_Colors[0];
		sMat_29_2.color = sMat_29_Colors[1];
		sMat_29_3.color = sMat_29_Colors[2];
		sMat_29_4.color = sMat_29_Colors[3];
	}

	public void ForceExit(){
		GameData.currentScreen = GameData.CurrentScreen.MainMenu;
		NGUITools.SetActiveSelf(NGUI_Manager._instance.characters.characterWindow,false);
	}
}
