/*
 * Runs a paid, quickening scale pulse. MakeClimax spends coins and starts the tween, and Update
 * speeds the tween up over 2.2 seconds. DealySend then grants a random unlock with a white fade
 * and stops the tween.
 */
using UnityEngine;

public class Climax : MonoBehaviour
{
    private void Start()
    {
        this.localtrasnferm = base.transform;
    }

    public void MakeClimax()
    {
        if (GameData.isStarted)
        {
            return;
        }
        if (this.ts.enabled)
        {
            return;
        }
        this.localtrasnferm.localScale = Vector3.one;
        this.timer = 0f;
        this.ts.enabled = true;
        Climax.doClimax = true;
        // Charges the price at index 2 of char_price, saves it, and refreshes the coin display.
        GameData.coinCount -= Characters_cls.char_price[2];
        GameData.Write_Achievement_Data();
        NGUI_Manager._instance.CoinUpdate();
    }

    private void DealySend()
    {
        this.localtrasnferm.localScale = Vector3.one;
        GameLogic._instance.GiveUnlockRandom();
        NGUI_Manager._instance.DoCameraFade(0.4f, Color.white);
        this.ts.enabled = false;
    }

    private void Update()
    {
        // doClimax is static, so every Climax instance advances its own timer while any effect is
        // running.
        if (Climax.doClimax)
        {
            this.timer += Time.deltaTime;
        }
        if (Climax.doClimax)
        {
            if (this.timer < 2.2f)
            {
                // Duration falls from 0.3 to nearly zero (0.3 - 2.2*0.1363 ≈ 0.0001), and target
                // scale falls from 0.7 to 0.48, so the pulses grow faster and smaller.
                this.ts.duration = 0.3f - this.timer * 0.1363f;
                float num = 0.7f - this.timer * 0.1f;
                this.ts.to.Set(num, num, num);
            }
            else
            {
                // Clearing the flag first makes this branch fire only once; the unlock follows
                // 0.07 seconds later.
                Climax.doClimax = false;
                base.Invoke("DealySend", 0.07f);
            }
        }
    }

    private Transform localtrasnferm;

    public bool isClimax;

    public TweenScale ts;

    public static bool doClimax = false;

    private float timer;
}
