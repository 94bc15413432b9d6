/*
 * Wraps one cannon slot of a ship. The constructor instantiates the prefab from Resources and
 * links its BulletSpawner, the child spawners and the bonus spawner's children back to this
 * object. It takes reload time, health and armor from Balance by gun type. The remaining methods
 * mostly forward to the spawner behind an isActive check. isDead doubles as the flag for ice and
 * setka effects as well as destruction.
 */
using UnityEngine;

public class Cannon
{
	public int cannonIndex = -1;
	
	public GameObject can;

	public BulletSpawner spawner;

	public CannonHealthController health;

	public GameObject smokeParticle;

	public bool isActive = true;

	Quaternion defaultRotation;

	public bool isDead;

	float oldReloadValue;

	public string cannonType;
	
	bool _readyForDeath;
	
	/// <summary>
	/// A prefab name containing "empty" gives an inactive slot whose can, spawner, health and
	/// smokeParticle stay null.
	/// </summary>
	public Cannon(string prefabName, Transform dummy, bool isPlayer, int index)
	{
		cannonIndex = index;

		if (prefabName.Contains("empty"))
		{
			isActive = false;
		}
		else
		{
		
		can = (GameObject)Object.Instantiate(Resources.Load("Prefabs/cannons/" + prefabName), dummy.position, dummy.rotation);
		spawner = can.GetComponent<BulletSpawner>();
		spawner.isPlayer = isPlayer;
		
		spawner.bonusSpawner.isPlayer = isPlayer;
		
		spawner.parent = this;
		
		spawner.cannonTypeName = prefabName;
		
		GunTypes gunType = ResourceManager.I.getCannonTypeFromName(prefabName);
		
		if (Balance.instance.cannons[gunType].gunType == (int)CannonCategory.speed && spawner.anim != null)
		{
			spawner.reloadTime = Balance.instance.cannons[gunType].cooldown;
		}
		else
		{
			spawner.reloadTime = Balance.instance.cannons[gunType].cooldown;	
		}
		
		
		foreach (GameObject go in spawner.spawners){
			go.GetComponent<BulletSpawner>().isPlayer = isPlayer;
			go.GetComponent<BulletSpawner>().cannonTypeName = prefabName;
		}
		
		foreach (GameObject go in spawner.bonusSpawner.spawners)
		{
			go.GetComponent<BulletSpawner>().isPlayer = isPlayer;
			go.GetComponent<BulletSpawner>().cannonTypeName = prefabName;
			go.GetComponent<BulletSpawner>().parent = this;
		}

		if (!can.GetComponent<CannonHealthController>())
		{
			can.AddComponent("CannonHealthController");
		}
		health = can.GetComponent<CannonHealthController>();
		health.parent = this;
		smokeParticle = (GameObject)Object.Instantiate(Resources.Load("Prefabs/cannons/cannonSmokeTest"), dummy.position, dummy.rotation);
		// Smoke is raised 0.5 units above the mount point and hidden until dead() shows it.
		smokeParticle.transform.position = new Vector3(smokeParticle.transform.position.x,smokeParticle.transform.position.y + 0.5f, smokeParticle.transform.position.z);
		smokeParticle.active = false;
		
		// Max health is twice the Balance value; calculate then fills curHealth to it.
		health.maxHealth = Balance.instance.cannons[gunType].health * 2;
		health.armor = Balance.instance.cannons[gunType].armor;
		
		health.calculate();

		// Keeps the reload time from construction so defaultReloadTime still returns it if
		// spawner.reloadTime is changed later.
		oldReloadValue = spawner.reloadTime;
	
		defaultRotation = can.transform.localRotation;
		
		isActive = true;
	}
	}
	
	public void destroyStuff()
	{
		// Set before hiding, so a later dead() call won't turn the smoke back on.
		_readyForDeath = true;
		smokeParticle.active = false;
		can.SetActiveRecursively(false);
	}
	
	/// <param name="angle">Angle.</param>
	public void rotate(float angle)
	{
		can.transform.Rotate(0, angle, 0);		
	}

	public void resetRotate()
	{
		can.transform.localRotation = defaultRotation;
	}
	
	public void shot(float impulse)
	{
		if (isActive)
		{
			spawner.shot(impulse);
		}
	}
	
	public bool isReady()
	{
		return spawner.isReady;
	}
	
	public float reloadTime()
	{
		return spawner.reloadTime;
	}
	
	public float defaultReloadTime()
	{
		return oldReloadValue;
	}
	
	public void repair()
	{
		isDead = false;
		smokeParticle.active = false;
		spawner.repair();
	}
	
	public void repairEnemy()
	{
		smokeParticle.active = false;
	}
	
	public void dead()
	{
		if (!spawner.isPlayer)
		{
			AchievmentsManager.instance.gunDestroyCount++;
			GameManager.instance.statistic.brockenCannons++;
		}

		isDead = true;
		if (smokeParticle && !_readyForDeath)
		{
			smokeParticle.active = true;
		}
	}
	
	/// <summary>
	/// Marks the cannon disabled and lets the spawner clear the flag through releaseIce 10 s later.
	/// </summary>
	public void activateIce()
	{
		isDead = true;
		spawner.releaseIce();
	}
	
	public void releaseIce()
	{
		isDead = false;
	}
	
	public void activateSetka()
	{
		isDead = true;
		spawner.releaseSetka();
	}
	
	public void releaseSetka()
	{
		isDead = false;
	}
	
	/// <summary>
	/// Effective only while a player reload is pending; see BulletSpawner.finishReload.
	/// </summary>
	public void setReloadBonus()
	{
		if (isActive)
		{
			spawner.finishReload();
		}
	}
	
	public void setDoubleBonus()
	{
		if (isActive)
		{
			spawner.doubleBonusSelf = true;
		}
	}
	
	public void pauseRepair()
	{
		if (isActive)
		{
			spawner.pauseRepair();
		}
	}
	
	public void continueRepair()
	{
		if (isActive)
		{
			spawner.continueRepair();
		}
	}
	
	/// <summary>
	/// Pause and resume are skipped while isDead is set, which includes ice and setka.
	/// </summary>
	public void pauseReload()
	{
		if (isActive && !isDead)
		{
			spawner.pauseReload();
		}
	}
	
	public void continueReload()
	{
		if (isActive && !isDead)
		{
			spawner.continueReload();
		}
	}
}
