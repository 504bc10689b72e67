/*
 * Calls into an Android Java helper: Start gets the current activity and creates the helper, and
 * each method passes that activity to a Java method and returns its result.
 */
using UnityEngine;

public class AndroidBridge : MonoBehaviour
{
    private void Start()
    {
        this.jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        this.jo = this.jc.GetStatic<AndroidJavaObject>("currentActivity");
        this.ajo = new AndroidJavaObject("com.telbetor.cubejump.UnityBridge", new object[0]);
        this.Loadpromotion();
    }

    public int Loadpromotion()
    {
        // Premium players get 0 and no Java call is made.
        if (GameData.Ach_Premium == 1)
        {
            return 0;
        }
        return this.ajo.Call<int>("showpromo", new object[]
        {
            this.jo
        });
    }

    public string getImageListOriginal()
    {
        return this.ajo.Call<string>("getOriginalImage", new object[]
        {
            this.jo
        });
    }

    private AndroidJavaClass jc;

    private AndroidJavaObject jo;

    private AndroidJavaObject ajo;
}
