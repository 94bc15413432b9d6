/*
 * Fires bursts of projectiles from one cannon and times its reload and repair. shot starts a
 * repeating startProjectile call and fires the child spawners too. Each startProjectile call
 * spawns and configures one Bullet, sets collision ignores, applies the impulse and plays sounds.
 * When the burst count is reached, stopShot schedules setReady after reloadTime. repair schedules
 * the same setReady after repairTime, and setReady tells the two apart by the player's cannon
 * button state. The pause and continue methods cancel the pending setReady and reschedule it for
 * the time that remains.
 */
using UnityEngine;

public class BulletSpawner : MonoBehaviour
{
	public Animation anim;

	/// <summary>
	/// False from the moment a shot or repair starts until setReady runs; shot does nothing while
	/// it is false.
	/// </summary>
	[System.NonSerialized]
	public bool isReady = true;

	public Transform spawnPoint;

	public GameObject projectile;

	public GameObject projectileFire;

	public GameObject projectileIce;

	public Transform explode;

	/// <summary>
	/// Impulse magnitude for the current burst, fixed once in shot and reused by bonusShot.
	/// </summary>
	[System.NonSerialized]
	public float projectileSpeed;

	[System.NonSerialized]
	public float rotate;

	/// <summary>
	/// Projectiles per round; reaching it ends the burst or starts the double-bonus second round.
	/// </summary>
	public int shotCount;

	public float shotDelay;

	public float shotInterval;

	public bool isAdvanced;

	/// <summary>
	/// Copied into every Bullet as its shotCount; a value of 6 or more together with isAdvanced
	/// selects the advanced sound path.
	/// </summary>
	public int fakeShotCount = 1;

	/// <summary>
	/// Start fixes this at 2 seconds for every cannon.
	/// </summary>
	[System.NonSerialized]
	float repairTime;

	[System.NonSerialized]
	public float reloadTime;

	public bool isDisperse;

	public float disperseRange;

	public bool randomForce;

	[System.NonSerialized]
	public bool isPlayer;

	[System.NonSerialized]
	public string cannonTypeName;

	/// <summary>
	/// Child spawners fired together with this one; setReady also makes each of them ready again.
	/// </summary>
	public GameObject[] spawners;

	/// <summary>
	/// Must be assigned on the prefab, because Cannon's constructor reads it without a null check.
	/// </summary>
	public BulletSpawner bonusSpawner;

	/// <summary>
	/// One-based index of the projectile just fired in the current burst; reset by shot and
	/// stopShot.
	/// </summary>
	int shotCounter;

	[System.NonSerialized]
	public bool iceBonusActive = false;

	[System.NonSerialized]
	public bool fireBonusActive = false;

	[System.NonSerialized]
	public bool setkaBonusActive = false;

	[System.NonSerialized]
	public bool honeyBonusActive = false;

	[System.NonSerialized]
	public bool doubleBonus = false;

	/// <summary>
	/// Set through Cannon.setDoubleBonus and consumed at the end of the first round.
	/// </summary>
	[System.NonSerialized]
	public bool doubleBonusSelf = false;

	[System.NonSerialized]
	public Cannon parent;

	/// <summary>
	/// True when a parent spawner triggered this burst; it suppresses the animation and the
	/// advanced sound.
	/// </summary>
	bool _isAdditionalSpawner;

	//время перезарядки и последняя разница во времени с предыдущим запуском перезарядки
	private float reloadStart;

	private float reloadPauseStart;

	/// <summary>
	/// Reload seconds already spent across earlier pauses; continueReload subtracts it from
	/// reloadTime.
	/// </summary>
	[System.NonSerialized]
	public float reloadLastDelta;

	private float repairStart;

	private float repairPauseStart;

	[System.NonSerialized]
	public float repairLastDelta;
	
	public bool isRepairing;

	
	
	
	public void Start()
	{
		repairTime = 2f;
	}
	
	
	/// <summary>
	/// For every projectile, the impulse is replaced by a random integer from 10 to 17 when
	/// randomForce is set.
	/// </summary>
	public void shot(float impulse, bool isAdditionalSpawner = false)
	{
		if (isReady)
		{
			_isAdditionalSpawner = isAdditionalSpawner;
			shotCounter = 0;
			if (randomForce)
			{
				projectileSpeed = Random.Range(10, 18);
			}
			else
			{
				projectileSpeed = impulse;
			}
			if (!_isAdditionalSpawner)
				anim.Play();

			//АУДИО
			if (audio)
			{
				audio.Play();
			}

			// The first projectile fires after shotDelay seconds and the rest follow every
			// shotInterval seconds until CancelInvoke.
			InvokeRepeating("startProjectile", shotDelay, shotInterval);
			// Children receive the same impulse and are flagged as additional, and each one is
			// still gated by its own isReady.
			foreach (GameObject go in spawners)
			{
				go.GetComponent<BulletSpawner>().shot(impulse, true);
			}
			isReady = false;
		}
	}
	
	/// <summary>
	/// Second round of the double bonus. shotCounter is not reset, so counting continues from
	/// shotCount until startProjectile reaches shotCount * 2 and calls stopShot. Children are
	/// forced ready and fired as non-additional, so they play their animation.
	/// </summary>
	void bonusShot()
	{
		anim.Stop();
		anim.Play();
		
		InvokeRepeating("startProjectile", shotDelay, shotInterval);
		
		foreach (GameObject go in spawners)
		{
			go.GetComponent<BulletSpawner>().isReady = true;
			go.GetComponent<BulletSpawner>().shot(projectileSpeed, false);
		}
	}

	
	/// <summary>
	/// Only for the player and only on the first projectile of a burst, it takes one pending GUI
	/// bonus, ice before fire. The flag then lasts until stopShot, so the whole burst uses that
	/// projectile variant.
	/// </summary>
	void checkForBonuses()
	{
		if (!isPlayer)
			return;
		
		if (shotCounter == 1 && isPlayer)
		{
			if (INGameGUI.iceBonus)
			{
				iceBonusActive = true;
				INGameGUI.iceBonus = false;
			}
			else if (INGameGUI.fireBonus)
			{
				fireBonusActive = true;
				INGameGUI.fireBonus = false;
			}
		}
	}
	
	/// <summary>
	/// Launch the projectile for the cannonBall.
	/// </summary>
	void startProjectile()
	{
		// Enemy spawners stop their burst once the enemy ship's health is zero or below.
		if (GameObject.Find("EnemyManowar").GetComponent<HealthController>().curHealth <= 0
		    && !isPlayer)
		{
			if (IsInvoking("startProjectile"))
			{
				CancelInvoke("startProjectile");
			}
			return;
		}
		
		if (isPlayer)
		{
			GameManager.instance.statistic.shotCount++;
			if (parent.spawner.cannonTypeName == "cannon_17")
			{
				AchievmentsManager.instance.elephantCannonShot = true;
			}
		}
				
		// The counter is incremented before checkForBonuses so that the check sees 1 on the first
		// projectile.
		shotCounter++;
		
		if (explode != null)
		{
			Object.Instantiate(explode, spawnPoint.position, spawnPoint.rotation);
		}
		
		checkForBonuses();
		
		GameObject spawnedProjectile;
		
		if (iceBonusActive)
		{
			spawnedProjectile = (GameObject)Instantiate(projectileIce, spawnPoint.position, spawnPoint.rotation);			
			spawnedProjectile.GetComponent<Bullet>().iceBonus = true;
		}
		else if (fireBonusActive)
		{
			spawnedProjectile = (GameObject)Instantiate(projectileFire, spawnPoint.position, spawnPoint.rotation);
			spawnedProjectile.GetComponent<Bullet>().fireBonus = true;
		}
		else
		{
			spawnedProjectile = (GameObject)Instantiate(projectile, spawnPoint.position, spawnPoint.rotation);
		}
		
		// Stats come from Balance by gun type, looked up through the prefab name that Cannon
		// stored.
		GunTypes gunType = ResourceManager.I.getCannonTypeFromName(cannonTypeName);
		spawnedProjectile.GetComponent<Bullet>().parentGunInfo = Balance.instance.cannons[gunType];
		spawnedProjectile.GetComponent<Bullet>().shotCount = fakeShotCount;
		spawnedProjectile.GetComponent<Bullet>().shotInterval = shotInterval;
		spawnedProjectile.GetComponent<Bullet>().currentShot = shotCounter;
		spawnedProjectile.GetComponent<Bullet>().isAdvanced = isAdvanced;

		// Player bullets ignore the player ship. Enemy bullets ignore bonus objects, enabled
		// parachute colliders and the enemy ship.
		if (isPlayer)
		{
			Physics.IgnoreCollision(spawnedProjectile.collider, GameObject.Find("PlayerManowar").collider);
			spawnedProjectile.GetComponent<Bullet>().isPlayerBullet = true;
			
		}
		else
		{
			GameObject[] bonus = GameObject.FindGameObjectsWithTag("Bonus");
			
			foreach (GameObject bon in bonus)
			{
				Physics.IgnoreCollision(spawnedProjectile.collider, bon.collider);
			}
			
			GameObject[] parashuts = GameObject.FindGameObjectsWithTag("Parashut");
			
			foreach(GameObject parashut in parashuts)
			{
				if (parashut.collider.enabled)
					Physics.IgnoreCollision(spawnedProjectile.collider, parashut.collider);
			}
		
			Physics.IgnoreCollision(spawnedProjectile.collider, GameObject.Find("EnemyManowar").collider);
			spawnedProjectile.GetComponent<Bullet>().isPlayerBullet = false;
		}
		
		spawnedProjectile.tag = "bullet";
		
		// Force points along local +x, and AddRelativeForce applies it in the projectile's frame,
		// which was copied from spawnPoint. Dispersion adds a uniform offset on each axis; with
		// speed 12 and range 1, x falls in [11, 13] and y and z in [-1, 1].
		Vector3 adjustSpeed = Vector3.right * projectileSpeed;
		
		if (isDisperse)
		{
			float x = Random.Range(-disperseRange, disperseRange);
			float y = Random.Range(-disperseRange, disperseRange);
			float z = Random.Range(-disperseRange, disperseRange);
			
			adjustSpeed = new Vector3(adjustSpeed.x + x, adjustSpeed.y + y, adjustSpeed.z + z);
		}
		
		spawnedProjectile.GetComponent<Rigidbody>().AddRelativeForce(adjustSpeed, ForceMode.Impulse);
		
		float volume = 0;

		if (isPlayer)
			volume = 0.6f;
		else
			volume = 0.2f;

		// Advanced sound plays only at the start of each round. With shotCount 3 it plays on
		// projectile 1 and, under the double bonus, on projectile 4.
		if (fakeShotCount >= 6 && isAdvanced && !_isAdditionalSpawner)
		{
			//Аудио
			if(shotCounter == 1)
			{
				SoundFactory.I.playAdvancedShotSound(gunType, volume);
			}
			else if(shotCounter == shotCount + 1)
			{
				SoundFactory.I.playAdvancedShotSound(gunType, volume);
			}
			
		}
		else
		{
			SoundFactory.I.playShotSound(gunType, Balance.instance.cannons[gunType].gunType, volume);
		}

		float volume2 = 0.3f;

		if (isPlayer)
			volume2 = 1f;

		SoundFactory.I.playBulletSound(gunType, volume2);

		//2 выстрела = останавливаем и запускаем процаллер перезарядки
		if (shotCounter == shotCount)
		{
			// With the double bonus on a living cannon, repetition stops and bonusShot is
			// scheduled after a delay: fixed for two named types, otherwise the animation clip
			// length. Clearing doubleBonusSelf keeps a later burst from repeating.
			if (bonusSpawner && doubleBonusSelf && !parent.isDead)
			{
				if (cannonTypeName == "cannon_15")
				{
					Invoke("bonusShot", 3.5f);
				}
				else if (cannonTypeName == "cannon_16")
				{
					Invoke("bonusShot", 5f);
				}
				else
				{
					Invoke("bonusShot", anim.clip.length);
				}
				CancelInvoke("startProjectile");
				doubleBonusSelf = false;
			}
			else
			{
				stopShot();
			}
		}
		else if( shotCounter == shotCount * 2 )
		{
			stopShot();
			INGameGUI.doubleBonus = false;
			doubleBonusSelf = false;
		}
	}

	/// <summary>
	/// Ends the burst and starts the reload timer: 1 second in early tutorial stages, otherwise
	/// reloadTime. reloadStart and reloadLastDelta are reset for the pause arithmetic.
	/// </summary>
	void stopShot()
	{
		shotCounter = 0;
		if (isPlayer)
		{
			GameGuiEventsHandler.instance.setCannonState(parent.cannonIndex, CannonState.ReloadState, reloadTime);
		}
		Logger.Log("Start reload. Reload time = " + reloadTime);
		CancelInvoke("startProjectile");
		//Если обучение запущено то перезарядка 1 секунда
		if (TutorialManager.instance.enabledNow
			&& isPlayer && TutorialManager.instance.currentStage < TutorialStage.CANNON_SELECT_STAGE2)
			Invoke("setReady", 1f);
		else
			Invoke("setReady", reloadTime);
		
		reloadLastDelta = 0;
		reloadStart = Time.time;

		// If the game is already paused, all three player weapons pause straight away so the new
		// timer doesn't run during the pause.
		if (GameplayManager.isPaused)
		{		
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[0].pauseReload();
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[1].pauseReload();
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[2].pauseReload();
			
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[0].pauseRepair();
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[1].pauseRepair();
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().weapons[2].pauseRepair();
		}
		
		// Bonus flags last for exactly one burst.
		if (isPlayer)
		{
			iceBonusActive = false;
			fireBonusActive = false;
			
			setkaBonusActive = false;
			honeyBonusActive = false;
			doubleBonus = false;
		}
	}

	//запускаем процесс починки орудия
	public void repair()
	{
		// Completion reuses setReady. The RepairState set here on the player's button is what
		// makes setReady restore health rather than end a reload.
		isReady = false;
		if (isPlayer)
		{
			isRepairing = true;
			if (parent.cannonIndex == 0)
			{
				GameGuiEventsHandler.instance.setStateForCannon1(CannonState.RepairState, repairTime);
			}else if (parent.cannonIndex ==1)
			{
				GameGuiEventsHandler.instance.setStateForCannon2(CannonState.RepairState, repairTime);
			}else if (parent.cannonIndex == 2)
			{
				GameGuiEventsHandler.instance.setStateForCannon3(CannonState.RepairState, repairTime);
			}

		}
		Invoke("setReady", repairTime);
		repairLastDelta = 0;
		repairStart = Time.time;
	}
	
	/// <summary>
	/// Records when the pause began and cancels the pending completion; continueRepair works out
	/// the remainder from these.
	/// </summary>
	public void pauseRepair()
	{		
		if (!isReady)
		{
			repairPauseStart = Time.time;
			GameGuiEventsHandler.instance.pauseCannonState(parent.cannonIndex);
			CancelInvoke("setReady");
		}
	}
	
	public void continueRepair()
	{
		if (!isReady)
		{
			if (isPlayer)
			{
				// A player button not in RepairState means the pending timer is not a repair, so
				// it is left alone.
				if ((parent.cannonIndex == 0 && GameGuiEventsHandler.instance._cannonButton1.currentState != CannonState.RepairState) ||
					( parent.cannonIndex == 1 && GameGuiEventsHandler.instance._cannonButton2.currentState != CannonState.RepairState) ||
					( parent.cannonIndex == 2 && GameGuiEventsHandler.instance._cannonButton3.currentState != CannonState.RepairState))
						return;
			}
			
			// Example: repair starts at t=10 and pauses at 11.5, so the delta is 1.5. On resume at
			// t=20, repairStart becomes 20 and setReady runs after 2 - 1.5 = 0.5 s.
			repairLastDelta += repairPauseStart - repairStart;
			repairStart = Time.time;
			
			float timeLeft = repairTime - repairLastDelta;
			
			GameGuiEventsHandler.instance.resumeCannonState(parent.cannonIndex);
			
			Invoke("setReady", timeLeft);
		}
	}

	public void pauseReload()
	{	
		if (!isReady)
		{
			if (isPlayer)
			{
				// Player spawners pause only while their button shows ReloadState, so a running
				// repair timer is not cancelled here.
				if ((parent.cannonIndex == 0 && GameGuiEventsHandler.instance._cannonButton1.currentState != CannonState.ReloadState) ||
					( parent.cannonIndex == 1 && GameGuiEventsHandler.instance._cannonButton2.currentState != CannonState.ReloadState) ||
					( parent.cannonIndex == 2 && GameGuiEventsHandler.instance._cannonButton3.currentState != CannonState.ReloadState))
						return;
			}
			
			Logger.Log("Pause reload.");
			reloadPauseStart = Time.time;
			GameGuiEventsHandler.instance.pauseCannonState(parent.cannonIndex);
			CancelInvoke("setReady");
		}
	}
	
	
	public void continueReload()
	{
		if (!isReady)
		{
			// Example: reloadTime 5, started at t=100 and paused at 103, so 3 s are spent and
			// setReady is rescheduled 2 s after the resume.
			reloadLastDelta += reloadPauseStart - reloadStart;
			reloadStart = Time.time;
			
			float timeLeft = reloadTime - reloadLastDelta;
			
			GameGuiEventsHandler.instance.resumeCannonState(parent.cannonIndex);
			
			Logger.Log("Pause continue. Time - " + timeLeft);
			
			Invoke("setReady", timeLeft);
		}
	}
	

	/// <summary>
	/// Shared completion for reload and repair. The player's button state selects the branch, and
	/// the button ends in NormalState.
	/// </summary>
	void setReady()
	{
		isReady = true;
		foreach (GameObject go in spawners)
		{
			go.GetComponent<BulletSpawner>().isReady = true;
		}

		if (isPlayer)
		{
			if ((parent.cannonIndex == 0 && GameGuiEventsHandler.instance._cannonButton1.currentState == CannonState.ReloadState) ||
				( parent.cannonIndex == 1 && GameGuiEventsHandler.instance._cannonButton2.currentState == CannonState.ReloadState) ||
				( parent.cannonIndex == 2 && GameGuiEventsHandler.instance._cannonButton3.currentState == CannonState.ReloadState))
				{
					Logger.Log("Reload finished.");
					
					PlayerBevaviour player = GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>();
					
					// Repair is offered at once if this cannon is selected and damaged.
					if (PlayerBevaviour.currentWeapon == parent.cannonIndex && player.weapons[parent.cannonIndex].health.curHealth < player.weapons[parent.cannonIndex].health.maxHealth)
					{
						GameGuiEventsHandler.instance.setRepairEnable(true);
					}
					
					if (PersistentData.GetEffectsToggle())
					{
						SoundFactory.I.playReloadSound();
					}
					finishReload();
				}
		}


		if (isPlayer)
		{
			// Restores the player weapon's health and shows full health for it on the HUD, using
			// this object's CannonHealthController max.
			if ((parent.cannonIndex == 0 && GameGuiEventsHandler.instance._cannonButton1.currentState == CannonState.RepairState) ||
				(parent.cannonIndex == 1 && GameGuiEventsHandler.instance._cannonButton2.currentState == CannonState.RepairState) ||
				(parent.cannonIndex == 2 && GameGuiEventsHandler.instance._cannonButton3.currentState == CannonState.RepairState))
			{
				PlayerBevaviour player = GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>();

				player.weapons[parent.cannonIndex].health.repair();

				CannonHealthController CHC = gameObject.GetComponent<CannonHealthController>();

				if (parent.cannonIndex == 0)
				{
					GameGuiEventsHandler.instance.updateCannon1Health(CHC.maxHealth, CHC.maxHealth);
				}else if ( parent.cannonIndex == 1)
				{
					GameGuiEventsHandler.instance.updateCannon2Health(CHC.maxHealth, CHC.maxHealth);
				}else if (parent.cannonIndex == 2)
				{
					GameGuiEventsHandler.instance.updateCannon3Health(CHC.maxHealth, CHC.maxHealth);
				}

				if (TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.REPAIR_STAGE)
				{
					TutorialManager.instance.setEnabled(false);
				}
				isRepairing = false;
			}
		}
		
		if (isPlayer)
		{
			GameGuiEventsHandler.instance.setCannonState(parent.cannonIndex, CannonState.NormalState, 0);
		}
	}
	
	/// <summary>
	/// Reload bonus path: only while a player reload is still pending, it cancels the timer and
	/// makes this spawner ready at once.
	/// </summary>
	public void finishReload()
	{
		if (isPlayer)
		{
			if ((parent.cannonIndex == 0 && GameGuiEventsHandler.instance._cannonButton1.currentState == CannonState.ReloadState) ||
				( parent.cannonIndex == 1 && GameGuiEventsHandler.instance._cannonButton2.currentState == CannonState.ReloadState) ||
				( parent.cannonIndex == 2 && GameGuiEventsHandler.instance._cannonButton3.currentState == CannonState.ReloadState))
			{
				if (IsInvoking("setReady"))
				{
					CancelInvoke("setReady");
					isReady = true;
					GameGuiEventsHandler.instance.setCannonState(parent.cannonIndex, CannonState.NormalState, 0);
				}
			}			
		}
	}
	
	/// <summary>
	/// After 10 s, parent.releaseIce clears the Cannon's isDead flag.
	/// </summary>
	public void releaseIce()
	{
		Invoke("releaseIceImpl", 10);
	}
	
	void releaseIceImpl()
	{
		parent.releaseIce();
	}
	
	/// <summary>
	/// Same 10 s delay, ending in parent.releaseSetka.
	/// </summary>
	public void releaseSetka()
	{
		Invoke("releaseSetkaImpl", 10);
	}
	
	void releaseSetkaImpl()
	{
		parent.releaseSetka();
	}
}
