using System;
using UnityEngine;

/// <summary>
/// Projectile behaviour. On collision it spawns effects chosen by surface tag or ship name, applies
/// hull damage and splash damage to cannons, and destroys itself. BulletSpawner fills the public
/// fields right after it instantiates the projectile.
/// </summary>
public  class Bullet : MonoBehaviour
{
	
		[NonSerialized]
		public bool  isPlayerBullet;//snow true if own bullet
		
		[NonSerialized]
		public bool  iceBonus;	// призрак поймал бонус льда
		
		[NonSerialized]
		public bool  fireBonus;	// призрак поймал бонус огня
		
		[NonSerialized]
		public bool  setkaBonus;	// призрак поймал бонус сетки
		
		public float shotInterval;
	
	public bool isAdvanced;
	
	[NonSerialized]
	public CannonParams parentGunInfo;
		
		[NonSerialized]
		public float damageRadius = 2.5f;
		
		[NonSerialized]
		public int shotCount = 1;
	
		[NonSerialized]
		public int currentShot = 1;
		
		public bool useLook = false;
		
		// только для почтовых корблей - 2 бонуса не суммируюются
		private  bool alreadyDamaged = false; 
	

		 void Start ()
		{
			// Start runs after BulletSpawner has set the other fields, so it only replaces the 2.5
			// default; every bullet ends with radius 3.
			damageRadius = 3;
		}
		
		 void Update ()
		{
			if (useLook) {
				transform.rotation = Quaternion.LookRotation (rigidbody.velocity);	
			}
		}
		
		// обработка попадания снаряда
		 void OnCollisionEnter (Collision collision)
		{
			
			// In the shot stage, a player hit on the enemy ship advances the tutorial, enables the
			// second cannon button and cuts that cannon's health by 1000 with its panel showing 0.
			// Any other hit keeps the shot stage.
			if (TutorialManager.instance.currentStage == TutorialStage.SHOT_STAGE && isPlayerBullet) {
				if (collision.gameObject.name == "EnemyManowar") {
					TutorialManager.instance.setStage (TutorialStage.CANNON_SELECT_STAGE2);
					GUIUtils.setButtonEnabled (GameGuiEventsHandler.instance._cannonButton2.transform, true, false);
					CannonHealthController ch;	
					ch = GameObject.Find ("PlayerManowar").GetComponent<PlayerBevaviour> ().weapons [1].health;		
					ch.adjust (-1000);
					GameGuiEventsHandler.instance.updateCannon2Health (0, ch.maxHealth);
				}
				else {
					TutorialManager.instance.setStage (TutorialStage.SHOT_STAGE);
				}
			}
			
			
			// Only the first contact supplies position and normal. A collision matching no branch
			// below leaves the bullet alive.
			ContactPoint contact = collision.contacts [0];
			// высчитываем угол столкновения
			Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
			// высчитываем точку попадания
			Vector3 pos = contact.point;	
			
			// если был определен тег "Location1-3" то это земля третьей локации, а если "Location1-2" то второй
			if (collision.gameObject.tag == "Location1-3" || collision.gameObject.tag == "Location1-2") {
				// рассматриваем случай в котором произошел выстрел просветленного (6 выстрелов) оружия
				if (shotCount >= 6 && isAdvanced) {
					// Multi-shot advanced guns play one impact sound per volley, on the first
					// projectile, but spawn a small explosion for each projectile.
					if (currentShot == 1) {
						SoundFactory.I.playAdvancedGroundSound (parentGunInfo.cannonType, 0.6f);
					}
					ExplodeManager.I.instantiateGroundLittleExplode (pos, rot);
				}
				else {
					// рассматриваем случай с обычным выстрелом
					ExplodeManager.I.instantiateGroundExplode (pos, rot);
					SoundFactory.I.playGroundExplodeSound (1);
				}
				Destroy (gameObject);
			}
			// если был определен тег "Water" то снаряд упал в воду
			else if (collision.gameObject.tag == "Water") {
				if (shotCount >= 6 && isAdvanced) {
					if (currentShot == 1) {
						SoundFactory.I.playAdvancedWaterSound (parentGunInfo.cannonType);
					}
					ExplodeManager.I.instantiateWaterLittleExplode (pos, rot);
				}
				else {
					ExplodeManager.I.instantiateWaterExplode (pos, rot);
					SoundFactory.I.playWaterSound ();
				}
				Destroy (gameObject);
			}
			// если был определен тег "Bonus", то это парашют, при начислении очков происходит спавн нового
			else if (collision.gameObject.tag == "Bonus") {
				// если это снаряд игрока
				if (isPlayerBullet) {
					// Only the first projectile of a volley scores on a bonus, and only while
					// CharacterSpawner.isInAction; later ones are just destroyed.
					if (CharacterSpawner.isInAction && currentShot == 1 ) {
						GameManager.instance.statistic.correctShotCount ++;
						if (!TutorialManager.instance.enabledNow) {
							BonusManager.instance.addRandomBonus ();
						}
						GameObject.Find ("CharacterSpawnerGO").GetComponent<CharacterSpawner> ().kill ();
					}	
				}
				Destroy (gameObject);		
			}
			// если был определен тег "Tree", то это деревья
			else if (collision.gameObject.tag == "Tree") {
				Destroy (gameObject);
			}
			// если был определен тег "Pers", то это был выстрел по пылающему поселению
			else if (collision.gameObject.tag == "Pers") {
				GameManager.instance.statistic.correctShotCount ++;
				Destroy (gameObject);
			}
			// остальные случае - столкновения с колайдерами кораблей.
			else if (collision.gameObject.name == "EnemyManowar") {
				GameManager.instance.statistic.correctShotCount ++;
				ManowarHelper enemyHelper = collision.gameObject.GetComponent<ManowarHelper> ();
				// обработка столкновения с кораблем противника
				// инициируем взрывы
				alreadyDamaged = false;
				// For these cannon types the hull damage goes to INGameGUI instead. alreadyDamaged
				// then skips calculateDamage below, and no explosion or sound is made here.
				if (parentGunInfo.cannonType == GunTypes.cannon_26) {
					GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().setAndroidsBlueBonus (getAdditionalDamage ());
					alreadyDamaged = true;
				}
				else if (parentGunInfo.cannonType == GunTypes.cannon_35) {
					GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().setAndroidsRedBonus (getAdditionalDamage ());
					alreadyDamaged = true;
				}
				else if (parentGunInfo.cannonType == GunTypes.cannon_36) {
					GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().setAfterShot36 (getAdditionalDamage ());
					alreadyDamaged = true;
				}
				else if (parentGunInfo.cannonType == GunTypes.cannon_37) {
					GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().setAfterShot37 (getAdditionalDamage ());
					alreadyDamaged = true;
				}
				else if (parentGunInfo.cannonType == GunTypes.cannon_43) {
					GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().setAfterShot43 (getAdditionalDamage ());
					alreadyDamaged = true;
				}
				else if (shotCount >= 6 && isAdvanced) {
					if (currentShot == 1) {
						SoundFactory.I.playAdvancedExplodeSound (parentGunInfo.cannonType, 0.3f);
					}
					ExplodeManager.I.instantiateLittleExplode (enemyHelper.manowarType, true, pos, rot);
				}
				else {
					SoundFactory.I.playExplodeSound (0.3f, true, 0);
					ExplodeManager.I.instantiateExplode (enemyHelper.manowarType, true, pos, rot);
				}
				
				
					
				// Explosions play at every stage. Damage applies only outside the tutorial, at
				// CANNON_SELECT_STAGE2, or from USE_BONUS_STAGE on, which relies on the order of
				// TutorialStage values.
				if (!TutorialManager.instance.enabledNow || TutorialManager.instance.currentStage == TutorialStage.CANNON_SELECT_STAGE2 || TutorialManager.instance.currentStage >= TutorialStage.USE_BONUS_STAGE) {
					// вычисляем урон корпуса
					if (!alreadyDamaged) {
						calculateDamage (collision.gameObject, getAdditionalDamage (), true);
					}
						
					// вычисляем повреждения которые могли быть нанесны орудиям
					foreach (Cannon cannon in collision.gameObject.GetComponent<EnemyBevaviour>().weapons) {
						// если орудие живое
							
						if (cannon.isActive && !cannon.isDead) {
							// вычисляем расстояние от точки взрыва до орудия
							float distance = Vector3.Distance (contact.point, cannon.can.transform.position);
							// если вычисленное расстояние меньше радиуса поражения, то наносим урон этому орудию
							if (distance < damageRadius) {
								// расчитываем урон по обычному алгоритму
								float rolledDamage = UnityEngine.Random.Range (parentGunInfo.minDmg, parentGunInfo.maxDmg);
								// Per-projectile cannon damage is roll / shotCount scaled by 1 - a
								// / (a + 170), where a = parentGunInfo.armor / shotCount. E.g.
								// roll 100, shotCount 2, armor 340: a = 170, factor 0.5, so 50 *
								// 0.5 = 25.
								float dmg = rolledDamage / shotCount * (1 - parentGunInfo.armor / shotCount / (parentGunInfo.armor / shotCount + 170));
								if (dmg <= 0) {
									dmg = 1;
								}
								cannon.health.adjust (-dmg);
							}
						}
					}
				}
					
					
				// дополнительное действие пулелета - если бонус льда, то активирцем его
				if (currentShot == 1 && collision.gameObject.GetComponent<HealthController>().curHealth > 0 && iceBonus == true) {
					GameObject.Find ("EnemyManowar").GetComponent<EnemyBevaviour>().makeIce(contact.point);
				}
					
				Destroy (gameObject);
			}
			// обработка столкновения с колайдером пользовательского корабля
			else if (collision.gameObject.name == "PlayerManowar") {
				ManowarHelper playerHelper = collision.gameObject.GetComponent<ManowarHelper>();
				// инициируем взрывы
				if (shotCount >= 6 && isAdvanced) {
					if (currentShot == 1) {
						SoundFactory.I.playAdvancedExplodeSound (parentGunInfo.cannonType, 0.45f);
					}
					ExplodeManager.I.instantiateLittleExplode (playerHelper.manowarType, false, pos, rot);
				}
				else {
					SoundFactory.I.playExplodeSound (0.45f, true, 0);
					ExplodeManager.I.instantiateExplode (playerHelper.manowarType, false, pos, rot);
				}
				
				
				
					
				// Damage to the player ship starts only at AFTER_BONUS_STAGE or a later stage
				// value.
				if (TutorialManager.instance.currentStage >= TutorialStage.AFTER_BONUS_STAGE) {
					// вычисляем урон корпуса
					if (!alreadyDamaged) {
						calculateDamage (collision.gameObject, 1, false);
					}
					// вычисляем повреждения которые могли быть нанесны орудиям
					foreach (Cannon cannon in collision.gameObject.GetComponent<PlayerBevaviour>().weapons) {
						// если орудие живое
						if (cannon.isActive && !cannon.isDead) {
							// вычисляем расстояние от точки взрыва до орудия
							float distance = Vector3.Distance (contact.point, cannon.can.transform.position);
							// если вычисленное расстояние меньше радиуса поражения, то наносим урон этому орудию
							if (distance < damageRadius && !cannon.spawner.isRepairing) {
								
								// расчитываем урон по обычному алгоритму
								float rolledDamage = UnityEngine.Random.Range (parentGunInfo.minDmg, parentGunInfo.maxDmg);
								float dmg = rolledDamage / shotCount * (1 - parentGunInfo.armor / shotCount / (parentGunInfo.armor / shotCount + 170));
								Logger.Log ("Cannon " + cannon.spawner.parent.cannonType + "(" + cannon.spawner.parent.cannonIndex + ") is damaged. Damage = " + dmg);
								// The log shows the value before it is floored at 1.
								if (dmg <= 0) {
									dmg = 1;
								}
								cannon.health.adjust (-dmg);
								// обработка прорисовки панели орудий
								if (cannon.cannonIndex == 0) {
									GameGuiEventsHandler.instance.updateCannon1Health (cannon.health.curHealth, cannon.health.maxHealth);
								}
								else if (cannon.cannonIndex == 1) {
									GameGuiEventsHandler.instance.updateCannon2Health (cannon.health.curHealth, cannon.health.maxHealth);
								}
								else if (cannon.cannonIndex == 2) {
									GameGuiEventsHandler.instance.updateCannon3Health (cannon.health.curHealth, cannon.health.maxHealth);
								}
							}
						}
					}
				}
					
					
				Destroy (gameObject);
			}
				
			
		}
		
		// метод по вычислению критического выстрела
		private bool isCritShot ()
		{
			// The int overload excludes 100, so luckyNumber is 0..99 and crit acts as a percent: 0
			// never crits, 100 or more always does.
			int luckyNumber = UnityEngine.Random.Range (0, 100);

			if (luckyNumber >= parentGunInfo.crit) {
				return false;
			}
            
			return true;
		}
		
		// метод расчитвает урон наносимый корпусу и отображает его
		private void calculateDamage (GameObject go, float addDmg, bool isEnemy = false)
		{
			float rolledDamage = UnityEngine.Random.Range (parentGunInfo.minDmg, parentGunInfo.maxDmg);
			HealthController hc = go.GetComponent<HealthController>();
			// Hull damage uses the same curve with the target's armor, adds the bonus share, then
			// truncates to int. E.g. roll 90, shotCount 3, armor 0, addDmg 5: 30 + 5 = 35.
			int dmg = (int)(rolledDamage / shotCount * (1 - (float)hc.armor / shotCount / ((float)hc.armor / shotCount + 170)) + addDmg);
			// Zero, negative and 1 all become 1, so a hit never heals the hull. Crit doubling
			// comes after this floor.
			if (dmg <= 1) {
				dmg = 1;
			}
			if (isEnemy) {
				// A crit replaces the ice or fire damage label. Only crits on the enemy are
				// counted for achievements.
				if (isCritShot ()) {
					AchievmentsManager.instance.critShotCount ++;
					dmg *= 2;
					GameGuiEventsHandler.instance.displayEnemyCriticalDmg (dmg);
				} else if (iceBonus) {
					GameGuiEventsHandler.instance.displayEnemyIceDmg (dmg);
				} else if (fireBonus) {
					GameGuiEventsHandler.instance.displayEnemyFireDmg (dmg);
				} else {
					GameGuiEventsHandler.instance.displayEnemyDmg (dmg);
				}
				
			} else {
				if (TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.AFTER_BONUS_STAGE) {
					// Integer halving happens before the crit check: 5 becomes 2, and a crit then
					// shows 4.
					dmg /= 2;	
				}
				if (isCritShot ()) {
					dmg *= 2;
					GameGuiEventsHandler.instance.displayPlayerCriticalDmg (dmg);
				}
				else {
					GameGuiEventsHandler.instance.displayPlayerDmg (dmg);
				}
			}
			hc.adjust (-dmg);
		}
		
		//получение бонусного урона
		private float getAdditionalDamage(){
			// The bonus share is 50% of a fresh roll for ice and 40% for fire, with ice winning if
			// both are set, then split over shotCount. E.g. roll 30, ice, shotCount 3 gives 5.
			float bonusDmg = 0;
			if(iceBonus){
				bonusDmg = UnityEngine.Random.Range(parentGunInfo.minDmg,parentGunInfo.maxDmg) * 0.5f;
			}
			else if(fireBonus){
				bonusDmg = UnityEngine.Random.Range(parentGunInfo.minDmg,parentGunInfo.maxDmg) * 0.4f;
			}
			return bonusDmg/shotCount;
		}
}
