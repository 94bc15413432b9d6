/*
 * Tracks a ship's health, clamps every change, pushes it to the player or enemy health bar, and
 * runs the death sequence once. Firefall and honey damage take two calls: the first shows the
 * number and only refreshes the HUD, and the second applies the damage. Lighting damage does both
 * in one call.
 */
using UnityEngine;

public class HealthController : MonoBehaviour
{
    private HealthBarHUD _healthBar;
    public int armor;

    public float maxHealth;            				
    public float curHealth;            				
	public bool isPlayer;
	bool isDead;

    /// <summary>
    /// Takes 12% of maximum health, so with maxHealth 100 it removes and shows 12.
    /// </summary>
    public void lightingDamage()
    {
		adjust(-maxHealth * 0.12f);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)(maxHealth * 0.12f));
    }

	public void firefallDamage()
	{
		// A zero change still refreshes the bar and rechecks death.
		adjust(0.0f);
		GameGuiEventsHandler.instance.displayEnemyDmg((int)(maxHealth * 0.18f));
	}

    public void honeyDamage()
    {
        adjust(0.0f);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)(maxHealth * 0.15f));
    }
    
    public void honeyDamageAdjust()
    {
        adjust(-maxHealth * 0.15f);
    }

    public void firefallDamageAdjust()
    {
        adjust(-maxHealth * 0.18f);
    }
    
	// add health.
	public void adjust(float h)
	{
		curHealth += h;
        // Health is clamped to 0 through maxHealth, and a remainder between 0 and 1 is raised to 1
        // so the ship survives; for example, 12.5 minus 12 leaves 0.5, which is stored as 1.
        if (curHealth > maxHealth)
        {
            curHealth = maxHealth;
        }
        else if (curHealth > 0 && curHealth < 1)
		{
			curHealth = 1;	
		}
		else if(curHealth < 0)
		{
			curHealth = 0;	
		}
        updateHud();
		// Death runs once health reaches 0; for example, 10 minus 12 clamps to 0.
		if(curHealth <= 0.0f)
			dead();
	}
    
    private void updateHud()
    {
        if (isPlayer)
        {
            GameGuiEventsHandler.instance.updatePlayerHealthBar(curHealth, maxHealth);
        }
        else
        {
            GameGuiEventsHandler.instance.updateEnemyHealthBar(curHealth, maxHealth, true);
        }
    }


    void dead()
    {
        GameGuiEventsHandler.instance.disableControls();
        // Controls are disabled on every call, but this guard lets the explosion, sound and round
        // end run only once.
        if (!isDead)
        {

            Transform dummyTransform;
				
            if(isPlayer){
                
                dummyTransform = GameObject.Find("manowarObriDummy").transform;
				dummyTransform.position = new Vector3(-14.55136f, 6.974024f, 0.05683565f);
				GameObject.Find("InGameGuiGO").GetComponent<INGameGUI>().activatePlayerSmoke();
            }
            else{
                // An enemy death also calls EnemyBevaviour.dead when its manowarAnim is set.
                if (gameObject.GetComponent<EnemyBevaviour>().manowarAnim)
                {
                    gameObject.GetComponent<EnemyBevaviour>().dead();
                }
                dummyTransform = GameObject.Find("enemyManowarDummy").transform;
				dummyTransform.position = new Vector3(10.43837f, 6.379801f, 0.05683565f);
				GameObject.Find("InGameGuiGO").GetComponent<INGameGUI>().activateEnemySmoke();
            }
			ExplodeManager.I.instantiateManowarDeadExplode(dummyTransform.position, Quaternion.identity);

            SoundFactory.I.playExplodeSound(1.0f, false, 3);

            PlayerBevaviour.onRoundFinish();
            isDead = true;
        }
    }
}
