/*
 * Makes the camera trail its player along Z and pushes its own Z movement to four background
 * layers. Awake samples the camera-to-player Z gap into Zdiff and a shared static, which
 * SetInitialDiff restores and RecalculateDiff re-samples. Each frame, Update forwards any change
 * in local Z as an offset to the layers, then eases world Z toward player Z plus Zdiff. Nothing
 * runs unless ZFollow is set.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    private void Awake()
    {
        this.localTranform = base.transform;
        if (this.ZFollow)
        {
            this.Zdiff = base.transform.position.z - this.Player.transform.position.z;
            this.PrevZ = this.localTranform.localPosition.z;
            // This field is static, so every ZFollow instance's Awake overwrites it, and the last
            // one to run is the value SetInitialDiff restores.
            CamFollow.intialZDiff = this.Zdiff;
        }
    }

    public void SetInitialDiff()
    {
        if (this.ZFollow)
        {
            this.Zdiff = CamFollow.intialZDiff;
        }
    }

    public void RecalculateDiff()
    {
        if (this.ZFollow)
        {
            this.Zdiff = base.transform.position.z - this.Player.transform.position.z;
            this.PrevZ = this.localTranform.localPosition.z;
        }
    }

    private void Update()
    {
        if (!this.ZFollow)
        {
            return;
        }
        // Compares and stores local Z, as diff, Awake and RecalculateDiff use.
        if (this.PrevZ != this.localTranform.localPosition.z)
        {
            // The offset is measured in local Z, while the follow step below writes the world
            // position.
            this.diff = this.localTranform.localPosition.z - this.PrevZ;
            NGUI_Manager._instance._3d.Par_set1.PefromOffset(this.diff);
            NGUI_Manager._instance._3d.Par_set2.PefromOffset(this.diff);
            NGUI_Manager._instance._3d.set1.PefromOffset(this.diff);
            NGUI_Manager._instance._3d.set2.PefromOffset(this.diff);
            this.PrevZ = this.localTranform.localPosition.z;
        }
        // Example: with player Z at 50 and Zdiff at -10, the target is 40; at 60 fps,
        // smoothDeltaTime*2 is about 0.033, so each frame closes roughly 3% of the remaining gap.
        this.localTranform.position = Vector3.Lerp(this.localTranform.position, new Vector3(this.localTranform.position.x, this.localTranform.position.y, this.Player.transform.position.z + this.Zdiff), Time.smoothDeltaTime * 2f);
    }

    public Transform Player;

    private float Zdiff;

    private float Ydiff;

    private float Xdiff;

    private Transform localTranform;

    public bool XFollow;

    public bool YFollow;

    public bool ZFollow;

    [HideInInspector]
    public float PrevZ;

    [HideInInspector]
    public float PrevY;

    [HideInInspector]
    public float PrevX;

    private float diff;

    public static float intialZDiff = 0f;
}
