/*
 * Shakes this object by randomly jittering its local rotation, with the intensity shrinking by a
 * fixed decay every frame until it reaches zero. The rotation saved when the shake began is then
 * restored. Shake and LittleShake start only when no shake is running, and ResetShake zeroes the
 * intensity so the next Update ends the shake.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {
	

	private Vector3 originPosition;
	private Quaternion originRotation;
	public float shakeDecay = 0.007f;
	public float shakeIntensity = 0.2f;
	private float currentShakeDecay;
	private float currentShakeIntensivity;
	public Vector3 OriginRotationEuler
	{
		get{
			return originRotation.eulerAngles;
		}
		set{
			originRotation = Quaternion.Euler(value);
		}
	}
    public bool isPlayer;
    private bool isShaking;
    private Quaternion beforeRotation;
    public bool isPlaying()
    {
        return currentShakeIntensivity > 0;
    }
    void Awake()
    {
    }
	void Update(){
		if (currentShakeIntensivity > 0) {
            // Only the z and w components get an offset, each up to ±0.2 of the current intensity.
            // Decay is per frame, not per second: with the defaults 0.2 and 0.007, a shake lasts
            // about 29 frames.
            transform.localRotation = new Quaternion(originRotation.x, originRotation.y, originRotation.z + Random.Range(-currentShakeIntensivity, currentShakeIntensivity) * 0.2f, originRotation.w + Random.Range(-currentShakeIntensivity, currentShakeIntensivity) * 0.2f);

            currentShakeIntensivity -= currentShakeDecay;


        }
        else if (isShaking == true)
        {
            isShaking = false;
            transform.localRotation = beforeRotation;
        }
	}

    public void ResetShake()
    {
        currentShakeIntensivity = 0;
    }
	public void Shake(){
        if (isShaking)
        {
            return;
        }
		originPosition = transform.localPosition;
        originRotation = transform.localRotation;
		currentShakeIntensivity = shakeIntensity;
		currentShakeDecay = shakeDecay;
        beforeRotation = transform.localRotation;
        isShaking = true;
	}

	public void LittleShake()
	{
        if (isShaking)
        {
            return;
        }
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
		// Starts at 40% of the intensity and decays 20% faster; with the defaults that is 0.08 and
		// 0.0084, about 10 frames.
		currentShakeIntensivity = shakeIntensity * 0.4f;
		currentShakeDecay = shakeDecay * 1.2f;
        beforeRotation = transform.localRotation;
        isShaking = true;
	}

	
}
