/*
 * Runs the in-battle bonus effects against the object named "EnemyManowar". Each set… method plays
 * a sound or visual, applies damage through that object's HealthController and schedules its own
 * cleanup with Invoke. Honey and firefall first call a damage-adjust method, then deal damage in
 * ticks every 0.05 s for 1.5 s. Honey also scales the bee object up from 0 to 4 before the ticks
 * and back down after them. Cannon after-shots and android bonuses deal the cannon's Balance
 * damage plus an extra amount once, show that number and hide their effect after one to three
 * seconds. In the editor, OnGUI adds debug buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class INGameGUI : MonoBehaviour {
	
	public GameObject firefallParticle;
	public Transform firefallParticleDummy;
	
	public GameObject lighting;
	public GameObject playerManowarSmoke;
	public GameObject enemyManowarSmoke;

    public GameObject honeyBonus;
    /// <summary>
    /// Static fields survive a scene reload, so Start resets all four flags.
    /// </summary>
    public static bool iceBonus = false;
    public static bool fireBonus = false;
    public static bool setkaBonus = false;
    public static bool doubleBonus = false;
    
	void Start(){
        iceBonus = false;
        fireBonus = false;
        setkaBonus = false;
        doubleBonus = false;
        // If the smoke objects are not assigned in the Inspector, they are found by name. Both
        // start hidden.
        if (playerManowarSmoke == null)
        {
            playerManowarSmoke = GameObject.Find("manowarSmoke");
        }
        if (enemyManowarSmoke == null)
        {
            enemyManowarSmoke = GameObject.Find("manowarEnemySmoke");
        }
		playerManowarSmoke.active = false;
		enemyManowarSmoke.active = false;	
	}
    private void OnGUI()
    {
        // Debug buttons appear only in the editor; "Win" applies damage far beyond any normal
        // health.
        if (UnityEngine.Application.isEditor)
        {
            if (GUI.Button(new Rect(550, 150, 100, 100), "AddBonus"))
            {
                PlayerBevaviour.shotBlock = true;
                BonusManager.instance.addRandomBonus();
            }
            if (GUI.Button(new Rect(150, 300, 150, 150), "Win"))
            {
                GameObject.Find("EnemyManowar").GetComponent<HealthController>().adjust(-100000000);
            }
        }
    }	

	
	public void setLightingBonus(){
        SoundFactory.I.playLightingSound();
        // In the tutorial's use-bonus stage, lightning removes 40% of the enemy's max health
        // instead of lightingDamage (maxHealth 1000 gives adjust(-400)). It also advances the
        // stage, and 1.5 s later it pauses the game and shows the tutorial popup.
        if (TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.USE_BONUS_STAGE)
        {
            TutorialManager.instance.setStage(TutorialStage.AFTER_BONUS_STAGE);
            TutorialManager.instance.setEnabled(false);
            HealthController enemyHealth = GameObject.Find("EnemyManowar").GetComponent<HealthController>();
            enemyHealth.adjust(-enemyHealth.maxHealth * 0.4f);
            Invoke("continueTutorial", 1.5f);
        }
        else
        {
            // The achievement counter is raised only outside that tutorial stage.
            AchievmentsManager.instance.lighingCount++;
            GameObject.Find("EnemyManowar").GetComponent<HealthController>().lightingDamage();
        }
		// The lightning visual stays on for 0.3 s.
		lighting.active = true;
		Invoke("stopLightingBonus", 0.3f);
	}

    void continueTutorial()
    {
        GameManager.instance.pause();
        PopupManager.instance.showPopup(GameGuiEventsHandler.instance._tutorialBattlePopup);
    }

	void stopLightingBonus(){
		lighting.active = false;
	}

    public void setHoneyBonus()
    {
        SoundFactory.I.playBeesSound(1.0f);
        AchievmentsManager.instance.honeyCount++;
        // Cancelling the pending ticks, the stop call and both coroutines makes a repeated
        // activation restart from scale 0. Without this, an earlier stopHoney would cut the new
        // activation short.
        CancelInvoke("honeyDamage");
        CancelInvoke("stopHoney");
        StopCoroutine("scaleBeesUp");
        StopCoroutine("scaleBeesDown");
        StartCoroutine("scaleBeesUp");
        honeyBonus.active = true;
        // Stop before Play restarts the animation from its first frame.
        honeyBonus.GetComponent<Animation>().Stop();
        honeyBonus.GetComponent<Animation>().Play();
    }

    IEnumerator scaleBeesUp()
    {
        float scale = 0.0f;
        // The scale grows 0.1 per frame, so the bees reach full size after about 40 frames. The
        // line after the loop snaps the scale to exactly 4 despite float drift.
        while (scale < 4.0f)
        {
            honeyBonus.transform.localScale = Utils.changeScale(honeyBonus.transform.localScale, scale, scale, scale);
            yield return null;
            scale += 0.1f;
        }
        honeyBonus.transform.localScale = Utils.changeScale(honeyBonus.transform.localScale, 4.0f, 4.0f, 4.0f);
        // The adjust call runs once, before the ticks. It is followed by a tick at time 0 and then
        // one every 0.05 s until stopHoney fires at 1.5 s, about 30 ticks.
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().honeyDamageAdjust();
        InvokeRepeating("honeyDamage", 0.0f, 0.05f);
        Invoke("stopHoney", 1.5f);
        yield return null;
    }


    void honeyDamage()
    {
        
			GameObject.Find("EnemyManowar").GetComponent<HealthController>().honeyDamage();
		
    }

    void stopHoney()
    {
        CancelInvoke("honeyDamage");
        // Shrinking starts only once the damage ticks have stopped.
        StartCoroutine("scaleBeesDown");
    }

    IEnumerator scaleBeesDown()
    {
        float scale = 4.0f;
        while (scale > 0.0f)
        {
            honeyBonus.transform.localScale = Utils.changeScale(honeyBonus.transform.localScale, scale, scale, scale);
            yield return null;
            scale -= 0.1f;
        }
        // Accumulated 0.1 steps can end slightly off zero, so the scale is set to exactly 0 before
        // the object is hidden.
        honeyBonus.transform.localScale = Utils.changeScale(honeyBonus.transform.localScale, 0.0f, 0.0f, 0.0f);
        honeyBonus.active = false;
        yield return null;
    }
	
	public void setFirefallBonus(){
        SoundFactory.I.playFirefallSound();
        AchievmentsManager.instance.firefallCount++;
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().firefallDamageAdjust();
        // Cancelling the pending ticks and stop call lets a retrigger restart the 1.5 s window
        // without doubling the tick rate.
        CancelInvoke("firefallDamage");
        CancelInvoke("stopFirefall");
        InvokeRepeating("firefallDamage", 0.0f, 0.05f);
		Invoke("stopFirefall", 1.5f);
		GameObject.Find("firefall").GetComponent<Animation>().Stop();
		GameObject.Find("firefall").GetComponent<Animation>().Play();
		Instantiate(firefallParticle, firefallParticleDummy.position, firefallParticleDummy.rotation);
	}
	
	void firefallDamage(){
		GameObject.Find("EnemyManowar").GetComponent<HealthController>().firefallDamage();
	}
	
	void stopFirefall(){
		CancelInvoke("firefallDamage");
	}

    public void setAndroidsBlueBonus(float addDmg)
    {
        Invoke("stopAndroidsBlue", 3.0f);
        // Damage is cannon_26's Balance damage plus addDmg; for example 50 + 10.7 gives 60.7,
        // shown as 60 because the cast truncates.
        float d = Balance.instance.cannons[GunTypes.cannon_26].damage + addDmg;
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().adjust(-d);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)d);
        // Every AnimationStarter under the object is restarted, so its animations replay on each
        // activation.
        androidsBlue.SetActiveRecursively(true);
		AnimationStarter[] starters = androidsBlue.GetComponentsInChildren<AnimationStarter>();
		foreach(AnimationStarter starter in starters){
			starter.Restart();
		}
    }

    void stopAndroidsBlue()
    {
        androidsBlue.SetActiveRecursively(false);
        CancelInvoke("androidsBlueDamage");
    }

    
    public void setAndroidsRedBonus(float addDmg)
    {
        Invoke("stopAndroidsRed", 3.0f);
        // Same pattern as the blue bonus, but with cannon_35's damage and the red object.
        float d = Balance.instance.cannons[GunTypes.cannon_35].damage + addDmg;
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().adjust(-d);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)d);
        androidsRed.SetActiveRecursively(true);
		AnimationStarter[] starters = androidsRed.GetComponentsInChildren<AnimationStarter>();
		foreach(AnimationStarter starter in starters){
			starter.Restart();
		}
    }

    void stopAndroidsRed()
    {
        androidsRed.SetActiveRecursively(false);
        CancelInvoke("androidsRedDamage");
    }

    public void setAfterShot36(float addDmg)
    {
        float d = Balance.instance.cannons[GunTypes.cannon_36].damage + addDmg;
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().adjust(-d);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)d);
        // Only this effect toggles the root object alone; the other after-shots toggle all
        // children with SetActiveRecursively.
        afterShot36.active = true;
        Invoke("stopAfterShot36", 1.0f);
    }

    void stopAfterShot36()
    {
        afterShot36.active = false;
    }

    public void setAfterShot37(float addDmg)
    {
        float d = Balance.instance.cannons[GunTypes.cannon_37].damage + addDmg;
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().adjust(-d);
        afterShot37.SetActiveRecursively(true);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)d);
        Invoke("stopAfterShot37", 2.0f);

    }

    void stopAfterShot37()
    {
        afterShot37.SetActiveRecursively(false);
    }

    public void setAfterShot43(float addDmg)
    {
        float d = Balance.instance.cannons[GunTypes.cannon_43].damage + addDmg;
        GameObject.Find("EnemyManowar").GetComponent<HealthController>().adjust(-d);
        afterShot43.SetActiveRecursively(true);
        GameGuiEventsHandler.instance.displayEnemyDmg((int)d);
        Invoke("stopAfterShot43", 2.0f);
    }

    void stopAfterShot43()
    {
        afterShot43.SetActiveRecursively(false);
    }

    public GameObject afterShot36;
    public GameObject afterShot37;
    public GameObject afterShot43;
    

    public GameObject icePrefab;
    public void placeIce(Transform posForIce)
    {
        // The ice is tagged "bonusStuff" so releaseIce can find it, and it removes itself after 10
        // s unless released earlier.
        GameObject ice = (GameObject)GameObject.Instantiate(icePrefab, posForIce.position, posForIce.rotation);
        ice.tag = "bonusStuff";
        ice.AddComponent<DestroyWithTimer>();
        ice.GetComponent<DestroyWithTimer>().time = 10.0f;
    }

    public void releaseIce()
    {

        // Destroys every object tagged "bonusStuff", not only ice placed here.
        GameObject[] ices = GameObject.FindGameObjectsWithTag("bonusStuff");
        foreach (GameObject ice in ices)
        {
            GameObject.Destroy(ice);
        }
    }

    public void activatePlayerSmoke()
    {
        // Nothing here hides the smoke again after Start; it stays on once activated.
        playerManowarSmoke.active = true;
    }

    public void activateEnemySmoke()
    {
        enemyManowarSmoke.active = true;
    }

    public GameObject androidsBlue;
    public GameObject androidsRed;
}
