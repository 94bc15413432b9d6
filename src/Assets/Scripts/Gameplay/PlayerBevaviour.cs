using System;using System.Collections;
using UnityEngine;

/// <summary>
/// Player ship input: cannon selection, touch aiming with the optic sight, and firing. The static
/// flags are shared with the camera, the GUI and round-end code.
/// </summary>
public  class PlayerBevaviour : MonoBehaviour{
	
	public GameObject[] arrows;		// стрелочки указывающие угол полета выстрела, 0 - первое орудие, 1 - второе, 2 - третье
	
	public GameObject[] arrowsAdvanced;	// оптический прицел показывающий расширенный (180) угол полета выстрела
	public  Cannon[] weapons;		// массив орудий корабля
	private float deltaX;			// коэффициент смещения пальца в последний момент по коорднате ОХ
	private float deltaY;			// коэффициент смещения пальца в последний момент по коорднате ОУ
	public static bool isInAction;		// флаг состояния орудий (готовность к выстрелу/обязательная перезарядка)
	private  Quaternion arrowAdvancedRotation;// угол полета снаряда, устанавливем в начале каждого выстрела примерно перед касанием пальцем прицельного сектора
	private  Quaternion cannonRotation;		// для работы жетса с кораблем
	private CameraController camController;	// контроллер камеры
	private HealthController healthController; // контроллер здоровья корабля
	private ManowarHelper helper;		// хелпер со всеми аттачментами корабля
	public static string manowarType;		// тип корабля игрока (на момент игры)
	
	// для доп окна
	private float scaleShotHelper = 41;	// дополнительный коэффициент силы выстрела (41 - оптимум)
	private float shotForce;		// сила выстрела считается относительно скейла оптического прицела
	public static int currentWeapon = -1;		// новый индекс, по умолчанию = -1, орудие не выбрано
	public static bool isWin;		// флаг описывает состояние завершения миссии или победа или поражение
	
	public static bool shotBlock = false;	// флаг блокирует ведение по цели (нужен для кнопок выбора орудия)
	
	/// <summary>
	/// shotBlock stops the touch that pressed the button from also counting as a shot. Update
	/// clears it when that touch ends.
	/// </summary>
	public  void onFirstCannon(){
		if(isCannonAlive(0)){
			shotBlock = true;
			deactivateArrows();
			camController.onFirstButton();
		}
	}
	
	public  void onSecondCannon(){
		if(isCannonAlive(1)){
			shotBlock = true;
			deactivateArrows();
			camController.onSecondButton();
		}
	}
	
	public  void  onThirdCannon(){
		if(isCannonAlive(2)){
			shotBlock = true;
			deactivateArrows();
			camController.onThirdButton();
		}
	}

	
	
	 /// <summary>
	 /// Statics keep their values across scene loads, so the weapon choice and win flag are reset
	 /// here. Ship health and armor come from the balance table for this ship type.
	 /// </summary>
	 void  Awake (){
		currentWeapon = -1;
		isWin = false;
		
		camController = gameObject.GetComponent<CameraController>();
		healthController = gameObject.GetComponent <HealthController>();
		helper = gameObject.GetComponent<ManowarHelper>();
		healthController.isPlayer = true;
		manowarType = helper.manowarType.ToString();
		healthController.armor = Balance.instance.manowars[helper.manowarType].armor;
		healthController.curHealth = Balance.instance.manowars[helper.manowarType].health;
		healthController.maxHealth = Balance.instance.manowars[helper.manowarType].health;
	}
	
	public  void  Start (){
		// инициализируем графический интерфейс

		GameGuiEventsHandler.instance.initPlayerHealthBar(healthController.maxHealth);
		
		String gun1 = null, gun2 = null, gun3 = null;
		
		// The tutorial always uses two fixed cannons and leaves the third slot empty.
		if (TutorialManager.instance.enabledNow) {
			gun1 = GunTypes.cannon_01.ToString ();
			gun2 = GunTypes.cannon_02.ToString ();
			gun3 = GunTypes.empty.ToString ();
		}
		else {
			gun1 = PersistentData.GetCannonTypeForSlot1().ToString();
			gun2 = PersistentData.GetCannonTypeForSlot2().ToString();
			gun3 = PersistentData.GetCannonTypeForSlot3().ToString();
		}
		
		
		// There are always three slots. An empty slot still gets a Cannon, but with a null can, so
		// a name is set only when the object exists.
		weapons = new Cannon[3];
		weapons[0] = new Cannon(gun1, helper.cannon1Dummy, true, 0);
		if(weapons[0].can != null){
			weapons[0].can.name = "Cannon1";
		}
		weapons[1] = new Cannon(gun2, helper.cannon2Dummy, true, 1);
		if(weapons[1].can != null){
			weapons[1].can.name = "Cannon2";
		}
		weapons[2] = new Cannon(gun3, helper.cannon3Dummy, true, 2);
		if(weapons[2].can != null){
			weapons[2].can.name = "Cannon3";
		}
	
		
		// скрываем оптические прицелы обычные
		arrows[0].active = false;
		arrows[1].active = false;
		arrows[2].active = false;
		// создаем оптический прицел для расширенного полета снаряда
		arrowsAdvanced = new GameObject[3];
		arrowsAdvanced[0] =  Instantiate(Resources.Load("Prefabs/skill_optic"),arrows[0].transform.position,arrows[0].transform.rotation) as GameObject;
		arrowsAdvanced[0].transform.Rotate(0f,27f,0f);
		arrowsAdvanced[0].transform.localScale = Utils.changeScale(arrowsAdvanced[0].transform.localScale, 41,100,90);
		arrowsAdvanced[0].active = false;
		
		arrowsAdvanced[1] =  Instantiate(Resources.Load("Prefabs/skill_optic"),arrows[1].transform.position,arrows[1].transform.rotation) as GameObject;
		arrowsAdvanced[1].transform.Rotate(0f,27f,0f);
		arrowsAdvanced[1].transform.localScale = Utils.changeScale(arrowsAdvanced[1].transform.localScale, 41,100,90);
		arrowsAdvanced[1].active = false;
		
		arrowsAdvanced[2] =  Instantiate(Resources.Load("Prefabs/skill_optic"),arrows[2].transform.position,arrows[2].transform.rotation) as GameObject;
		arrowsAdvanced[2].transform.Rotate(0f,27f,0f);
		arrowsAdvanced[2].transform.localScale = Utils.changeScale(arrowsAdvanced[2].transform.localScale, 41,100,90);
		arrowsAdvanced[2].active = false;
		// инициализируем переменную для хранения углов первоначального положения выстрела
		arrowAdvancedRotation = arrowsAdvanced[0].transform.localRotation;
	}
	 void  OnGUI (){
		// Editor-only button for firing without touch input.
		if (Application.isEditor) {
			if(GUI.Button (new Rect(150,450,150,50), "Shot")){
				shotForInvoke();
			}

		}
	}
	
	// обработка финиша миссии
	 public static void onRoundFinish(){
		// Pausing first stops Update from taking input while the round ends. The win is decided
		// only by player health above zero, and isWin is reset only in Awake.
		GameplayManager.isPaused = true;
		
		GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().deactivateArrows();
		PlayerBevaviour.isInAction = false;
		
		HealthController playerHealthController = GameObject.Find("PlayerManowar").GetComponent<HealthController>();
		if(playerHealthController.curHealth > 0){
			isWin = true;
		}	
		
		// Tutorial rounds are not counted. Mission buckets: 0–4 first location, 5–9 second, 10–14
		// third, 15–19 fourth, 20–21 troll, 22 and above twitch.
		if(!TutorialManager.instance.enabledNow){
			if(isWin){
				AchievmentsManager.instance.winCount++;
				int currentMission = PlayerProfile.getPlayerProgress().currentMission;
				if (currentMission < 5) {
					AchievmentsManager.instance.firstLocWinCount++;
				}
				else if (currentMission > 4 && currentMission < 10) {
					AchievmentsManager.instance.secondLocWinCount++;
				}
				else if (currentMission > 9 && currentMission < 15) {
					AchievmentsManager.instance.thirdLocWinCount++;
				}
				else if (currentMission > 14 && currentMission < 20) {
					AchievmentsManager.instance.fourthLocWinCount++;
				}
				else if (currentMission > 19 && currentMission < 22) {
					AchievmentsManager.instance.trollWinCount++;
				}
				else if (currentMission > 21) {
					AchievmentsManager.instance.twitchWinCount++;
				}
			}
			else{
				AchievmentsManager.instance.loseCount++;
			}
		}
		
		// показываем оконный дисплей
		GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().Invoke("showPopupImplSP",2.5f);	
	}
	
	// кастомный метод для вызова диалогового окна
	void showPopupImplSP(){
		GameGuiEventsHandler.instance.showFinishPopup(isWin);
	}
	
	//обертка для дебуга
	void  shotForInvoke (){
		if(TutorialManager.instance.enabledNow){
			// During the tutorial, shots are allowed only in SHOT_STAGE, BONUS_CHARACTER_STAGE, or
			// from AFTER_BONUS_STAGE onward.
			if(TutorialManager.instance.currentStage != TutorialStage.SHOT_STAGE && TutorialManager.instance.currentStage != TutorialStage.BONUS_CHARACTER_STAGE && TutorialManager.instance.currentStage < TutorialStage.AFTER_BONUS_STAGE){
				return;
			}
		}
		Shot(-1);
	}
	
	// выстрел (на случай дебуга)
	public void Shot(float internalForce = -1){
		if(TutorialManager.instance.enabledNow){
			if(TutorialManager.instance.currentStage == TutorialStage.SHOT_STAGE){
				TutorialManager.instance.setEnabled(false);	
			}
		}
		if(!camController.isAvailable){
			return;
		}
		if(!GameplayManager.isPaused){
				if(currentWeapon == -1){
					currentWeapon = 0;
				}
				if(!weapons[currentWeapon].isDead){
					// Started by name, so the coroutine name must match.
					StartCoroutine("prepareShot");	
					if(internalForce == -1){
						if(currentWeapon == 0){
							weapons[currentWeapon].shot(20);
						} 
						else {
							weapons[currentWeapon].shot(20);
						}
					}
					else{
						weapons[currentWeapon].shot(internalForce);
					}
				}
			
		}
	}
	
	// проверка наличия орудия
	public bool isCannonAlive(int index){
		return weapons[index].isActive;
	}

	// ремонт (обертка)
	public  void  onRepair (){
		weapons[currentWeapon].repair();
	}
	
	// уничтожение орудия по индексу
	 void  onCannonDead (String param){
		int index = int.Parse(param);
		weapons[index].health.adjust(-1000);
	}
	
	// устанавливаем бонус двойного выстрела
	public void setDoubleBonus(){
		// Bonuses go to all three slots. Empty slots ignore them through their isActive check.
		weapons[0].setDoubleBonus();
		weapons[1].setDoubleBonus();
		weapons[2].setDoubleBonus();
	}
	// устанавливаем бонус на скорость перезарядки
	public void setReloadBonus(){
		weapons[0].setReloadBonus();
		weapons[1].setReloadBonus();
		weapons[2].setReloadBonus();
	}
	
	// вспомогательный метод для задежки выстрела после прикосновения помещаем начало прикосновения в этот метод и откладываем выполнение на 0.1 секунды 
	// чтобы определить - это был случайный тап или выбор расширенного выстрела
	IEnumerator prepareShot(){
		yield return new WaitForSeconds(0.1f);
		// These are the same conditions as a touch Began in Update. Passing them opens the sight
		// and sets isInAction, which Update needs for dragging.
		if(!shotBlock && camController.isFreeForShot() && CameraController.instance.isAvailable && !PlayerBevaviour.isInAction && weapons[currentWeapon].isReady()){
			// первое касание только если мы не в состоянии перезарядки орудий
			if(!weapons[currentWeapon].isDead){
				// сбрасываем положение оптических прицелов
				arrowsAdvanced[0].transform.localRotation = arrowAdvancedRotation;
				arrowsAdvanced[1].transform.localRotation = arrowAdvancedRotation;
				arrowsAdvanced[2].transform.localRotation = arrowAdvancedRotation;	
				arrowsAdvanced[currentWeapon].active = true;		
				isInAction = true;	
			}	
			
			// чтобы прицел позиционировался правильно, сбрасываем его
			weapons[currentWeapon].resetRotate();

		}
		yield return null;
	}
	
	
	 void  Update (){
		if(!GameplayManager.isPaused){
			//обработка нажатия касания
			if(Input.touches.Length > 0){
			
				if(TutorialManager.instance.enabledNow){
					if(TutorialManager.instance.currentStage != TutorialStage.SHOT_STAGE && TutorialManager.instance.currentStage != TutorialStage.BONUS_CHARACTER_STAGE && TutorialManager.instance.currentStage < TutorialStage.AFTER_BONUS_STAGE){
						return;
					}
				}
				// обработка выбора орудия
				if(!camController.isAvailable){
						return;
				}
				// A Began touch is ignored until a weapon has been chosen, and while a selection
				// button is blocking input.
				if(Input.touches[0].phase == TouchPhase.Began && currentWeapon != -1){
					if(shotBlock){
						return;
					}
					// первое касание только если мы не в состоянии перезарядки орудий
					if(camController.isFreeForShot() && !PlayerBevaviour.isInAction && weapons[currentWeapon].isReady()){
						if(!weapons[currentWeapon].isDead){
							// 41 matches the x scale the sight is restored to after each release.
							scaleShotHelper = 41;
							// сбрасываем положение оптических прицелов
							arrowsAdvanced[0].transform.localRotation = arrowAdvancedRotation;
							arrowsAdvanced[1].transform.localRotation = arrowAdvancedRotation;
							arrowsAdvanced[2].transform.localRotation = arrowAdvancedRotation;	
							arrowsAdvanced[currentWeapon].active = true;		
							if(arrowsAdvanced[currentWeapon].active == true){
								isInAction = true;	
							}
						}	
						
						// чтобы прицел позиционировался правильно, сбрасываем его
						weapons[currentWeapon].resetRotate();

					}
				}
				// обработка смещения пальца 
				if(Input.touches[0].phase == TouchPhase.Moved && isInAction){
					if(!arrowsAdvanced[currentWeapon].active){
						arrowsAdvanced[currentWeapon].active = true;	
					}
					if(!weapons[currentWeapon].isDead){
						Touch touch = Input.touches[0];
						// The finger delta is divided by 4 and then clamped to ±5 per frame. For
						// example, a 28 px move gives 7, which is clamped to 5.
						deltaX = touch.deltaPosition.x/4;
						deltaY = touch.deltaPosition.y/4;
						if(Mathf.Abs(deltaX) > Mathf.Abs(deltaY)){
							// обработка смещения по ОХ - поворот стрелочек
							// (за лимит считаем при |dx|=|dy| для смещения на 5)
							if(Math.Abs(deltaX) > 5){
								if(deltaX < 0){
									deltaX = -5;
								}
								else{
									deltaX = 5;
								}
							}
							
							
							// localRotation.y is a quaternion component, not degrees. The ±0.45
							// limit is about ±53.5 degrees of yaw. The sight turns about its own Z
							// by the same amount.
							if(deltaX > 0 && weapons[currentWeapon].can.transform.localRotation.y > -0.45f){
								weapons[currentWeapon].rotate(-deltaX);
								arrowsAdvanced[currentWeapon].transform.Rotate(0,0,-deltaX);		
							}
							else if(deltaX < 0 && weapons[currentWeapon].can.transform.localRotation.y < 0.45f){
								weapons[currentWeapon].rotate(-deltaX);
								arrowsAdvanced[currentWeapon].transform.Rotate(0,0,-deltaX);
							}

						}
						else{
							// обработка смщения по ОУ - коэффициент задает бустер на дистанцию выстрела
							if(Math.Abs(deltaY) > 5){
								if(deltaY < 0){
									deltaY = -5;
								}
								else{
									deltaY = 5;
								}
							}
							Vector3 temp = arrowsAdvanced[currentWeapon].transform.localScale;
							// Each unit of deltaY shrinks the x scale by 6, with a floor of 25.
							// Above the floor the sight also tilts 1.5 degrees per unit. For
							// example, 41 with deltaY 5 gives 11, which is clamped to 25.
							temp.x = temp.x - deltaY*6;
							// ограничиваем действие
							if(temp.x < 25){
								temp.x = 25;	
							}
							else{
								arrowsAdvanced[currentWeapon].transform.Rotate(0,deltaY*1.5f,0);
							}
							scaleShotHelper = temp.x;
							
							arrowsAdvanced[currentWeapon].transform.localScale = temp;
							
							
						}

					}
				}
				// обработка отпускания пальца
				if(Input.touches[0].phase == TouchPhase.Ended){
					if(currentWeapon != -1){
						// если прицел еще на экране - значит происходил выбор расширенного выстрела, поэтому применяем новые параметры
						if(isInAction && !weapons[currentWeapon].isDead && !shotBlock){
							// заполняем параметры пули
							if(scaleShotHelper < 25){
								// нижний лимит полета
								scaleShotHelper = 25;
							}
							else if(scaleShotHelper > 140){
								// верхний лимит полета
								scaleShotHelper = 140;
							}
							if(SystemManager.platform == BangPlatform.iPhone3GS){
								shotForce = scaleShotHelper/4;
							}
							else if(SystemManager.platform == BangPlatform.iPad3) {
								shotForce = scaleShotHelper/6.3f;
							}
							else{
								shotForce = scaleShotHelper/5.2f;
							}
							
							weapons[currentWeapon].shot(Mathf.Abs(shotForce));
						}
						// скрываем активный оптический прицел
						deactivateArrows();
						
						Vector3 temp = arrowsAdvanced[currentWeapon].transform.localScale;
						temp.x = 41; 
						arrowsAdvanced[currentWeapon].transform.localScale = temp;
						
					}
					//всегда завершаем выстрел
					isInAction = false;
					shotBlock = false;

				}
			}
		}
	}
	
	public  void  deactivateArrows (){
			arrowsAdvanced[0].active = false;
			arrowsAdvanced[1].active = false;
			arrowsAdvanced[2].active = false;
	}
	
	// вмораживание пушки игрока
	public  void  makeIce (String param){
		// The index arrives as a string. Non-numeric text makes int.Parse throw a FormatException.
		int index = int.Parse (param);
		if(!weapons[index].isDead){
			if(PersistentData.GetEffectsToggle()) {
				SoundFactory.I.playFreezeSound();
			}
			ManowarHelper helper = gameObject.GetComponent<ManowarHelper>();
			// Defaults to the first dummy for an out-of-range index.
			Transform target = helper.cannon1Dummy;
			if(index == 0){
				target = helper.cannon1Dummy;
			}
			else if(index == 1){
				target = helper.cannon2Dummy;
			}
			else if(index == 2){
				target = helper.cannon3Dummy;
			}
			GameObject.Find("InGameGuiGO").GetComponent<INGameGUI>().placeIce(target);
			weapons[index].activateIce();
		}
	}
	
}
