/*
 * Reads back the rendered frame after this camera draws, driven by static flags that other code
 * sets. isRead saves a full-screen PNG, isCustomCharacterRead copies a screen band into
 * customCharacterTexture2d, and isCustomRead only fires its callback. Each flag is cleared once
 * handled, so one request gives one capture. OnPostRender is only called on a component attached
 * to a Camera.
 */
using UnityEngine;
using System.IO;

public class ScreenShot : MonoBehaviour {

	
	public static int i = 1;
	
	public static bool isRead = false;
	public static bool isCustomRead = false;
	public static bool isCustomCharacterRead = false;
	public static byte[] imageBytes;
	public static Texture2D customTexture2d;
	public static Texture2D customCharacterTexture2d;

	public delegate void _CustomReadcomplete();
	public delegate void _CustomCharacterReadcomplete();
	
	public static _CustomReadcomplete customreadComplete;
	public static _CustomReadcomplete customcharacterreadComplete;

	

    void OnPostRender() {

        if (isRead)
        {
            // i is incremented before the name is built, so the first file ends in
            // Screenshot2.png, with the screen height as a prefix.
            i++;
            Texture2D texture2d;

            int scale = 1;

            texture2d = null;
            texture2d = new Texture2D(Screen.width / scale, Screen.height / scale, TextureFormat.RGB24, false);

            texture2d.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            texture2d.Apply();

            imageBytes = texture2d.EncodeToPNG();

            string pngFilePath = Path.Combine(Application.persistentDataPath, Screen.height.ToString() + "Screenshot" + i.ToString() + ".png");
            Debug.Log(pngFilePath);
            File.WriteAllBytes(pngFilePath, imageBytes);
            Destroy(texture2d);

            isRead = false;
        }

        if (isCustomCharacterRead)
        {
            int scale = 1;
            
            int width = (int)(Screen.width * 1.0);
			int height = (int)(Screen.height * 0.6);
			int startX = Screen.width / 2 - width / 2;
            // The band is full width and 60% of the height, and ReadPixels counts from the
            // bottom-left. At 1000 pixels high, height is 600 and startY is 1000-600-180 = 220, so
            // the band's top sits 180 pixels below the screen's top.
            int startY = (int)(Screen.height - height - height * 0.3f);

            // The previous capture is destroyed before it is replaced, so old textures don't pile
            // up.
            Destroy(customCharacterTexture2d);
            customCharacterTexture2d = null;
            customCharacterTexture2d = new Texture2D(width, height, TextureFormat.RGB24, false);

            customCharacterTexture2d.ReadPixels(new Rect(startX, startY, width, height), 0, 0);
            customCharacterTexture2d.Apply();

            isCustomCharacterRead = false;

            // Subscribers are notified only after the texture is filled and the flag is cleared.
            if (customcharacterreadComplete != null)
            {
                customcharacterreadComplete();
            }


        }

		if (isCustomRead) {
			
			isCustomRead = false;
			 
			if(customreadComplete != null){
				customreadComplete();
			}
			
            return;

		}


	}
}
