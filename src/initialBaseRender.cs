using UnityEngine;

public class initialBaseRender : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Handlers are added on every Awake and removed when the object is destroyed.
        GameLogic.onRenderScaleChange += ChangeRanderScale;
        GameLogic.onRenderScaleChangeNormal += ChangeRanderScaleNormal;

	}

	void OnDestroy () {
        GameLogic.onRenderScaleChange -= ChangeRanderScale;
        GameLogic.onRenderScaleChangeNormal -= ChangeRanderScaleNormal;
	}

    void ChangeRanderScale()
    {
        // Only the Y scale changes between the two modes, 2 here and 3 in the normal mode.
        this.transform.localScale = new Vector3(3.5f,2.0f, 5.0f);
    }
    void ChangeRanderScaleNormal()
    {
        this.transform.localScale = new Vector3(3.5f, 3.0f, 5.0f);
    }
}
