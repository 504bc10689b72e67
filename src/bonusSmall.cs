/*
 * Coin pickup: when an object named Player enters its trigger after the game has started, it emits
 * coin particles, plays a sound, adds one coin, refreshes the UI and deactivates itself. On
 * restart it resets its scale but does not reactivate.
 */
using UnityEngine;

public class bonusSmall : MonoBehaviour {
	Transform player;
	Transform localTransferm;
	// Use this for initialization
	void Start () {
		localTransferm = transform;
		
		player = NGUI_Manager._instance._3d.player.transform;
        // Registers on a static event; OnDestroy removes it again.
        GameLogic._onRestart += ResetBonus;
	}
	void OnDestroy () {
        GameLogic._onRestart -= ResetBonus;
	}
    void ResetBonus()
    {
        transform.localScale = new Vector3(0.2f, 0.02f, 0.4f);
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.name == "Player")
        {
            // The object recorded as the player's currentBonusSmall is skipped, so it is never
            // collected here.
            if (PlayerControll.currentBonusSmall == gameObject)
            {
                return;
            }
            if (!GameData.isStarted)
            {
                return;
            }
            NGUI_Manager._instance._3d.coinParticle.transform.position = localTransferm.position;
            NGUI_Manager._instance._3d.coinParticle.Emit(50);
			
			AudioManager._instance.Play_Effect_CoinEffect();
			GameData.coinCount += 1;
			
			
			NGUI_Manager._instance.CoinUpdate();
			this.gameObject.SetActive(false);
          
        }
             
    }
}
