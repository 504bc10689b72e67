using UnityEngine;

/// <summary>
/// Background layer that scrolls sideways and wraps around when it leaves the left edge.
/// </summary>
public class BG_Shapes : MonoBehaviour
{
    private void Start()
    {
        // Subscribes to restart so the layer snaps back to where it began.
        GameLogic._onRestart += this.ResetBefore;
        this.localTransferm = base.transform;
        this.initialPos = this.localTransferm.localPosition;
    }

    private void OnDestroy()
    {
        GameLogic._onRestart -= this.ResetBefore;
    }

    public void ResetBefore()
    {
        this.localTransferm.localPosition = this.initialPos;
    }

    public void PefromOffset(float offset)
    {
        // Moves in world space by twice the camera step times speed, e.g. offset 0.5 at speed 1
        // gives 1 unit.
        this.localTransferm.position += new Vector3(offset * this.speed * 2f, 0f, 0f);
    }

    private void Update()
    {
        // Wrapping past -496 moves the layer one repeat width of 992 local units to the right,
        // keeping its overshoot, Y and Z.
        if (this.localTransferm.localPosition.x < -496f)
        {
            this.localTransferm.localPosition += new Vector3(992f, 0f, 0f);
        }
    }

    private Transform localTransferm;

    private Vector3 initialPos;

    public float speed = 1f;
}
