using UnityEngine;
using System.Collections.Generic;

public class BonusManager : MonoBehaviour {
	private static BonusManager _instance;
	public static BonusManager instance {
		get {
			if (_instance == null) {
				_instance = (BonusManager) FindObjectOfType (typeof(BonusManager));
				if (_instance == null) {
					GameObject go = new GameObject ("BonusManager");
					_instance = go.AddComponent<BonusManager>();
				}
			}
			
			return _instance;
		}
	}

	private List<BonusType> _bonusStack;
	
	private Queue<BonusType> _bonusesForDeleting;

	void Awake () {
		_bonusStack = new List<BonusType>();
		_bonusesForDeleting = new Queue<BonusType>();
	}

	public void addRandomBonus() {
		SoundFactory.I.playGetBonusSound();
		
		BonusType bonus = (BonusType) Random.Range(0, (int)BonusType.Count);
				
		if(TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.USE_BONUS_STAGE) {
			bonus = BonusType.LightingBonus;
		}
		Logger.Log("Add bonus - " + bonus.ToString());	
		
		_bonusStack.Insert(0, bonus);
		
		GameGuiEventsHandler.instance.updateBonusHuds(_bonusStack, string.Empty);
	}
	
	public void activateBonus(int index) {
		if(_bonusStack.Count <= index) {
			return;
		}

		PlayerBevaviour.shotBlock = true;
		
		BonusType bonus = _bonusStack[index];
		_bonusesForDeleting.Enqueue(bonus);
		AnalyticsManager.instance.useSkillEvent(bonus.ToString());
		
		Logger.Log("Activate bonus - " + bonus.ToString());	
		SoundFactory.I.playUseBonusSound();
		
		switch (bonus)
		{
		case BonusType.FireBonus:
			INGameGUI.fireBonus = true;
			INGameGUI.iceBonus = false;
			INGameGUI.setkaBonus = false;
			AchievmentsManager.instance.fireBonusCount++;
			break;
		case BonusType.IceBonus:
			INGameGUI.iceBonus = true;
			INGameGUI.fireBonus = false;
			INGameGUI.setkaBonus = false;
			AchievmentsManager.instance.iceBonusCount++;
			break;
		case BonusType.DoubleBonus:
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().setDoubleBonus();
			AchievmentsManager.instance.doubleBonusCount++;
			break;
		case BonusType.FirefallBonus:
			GameObject.Find("InGameGuiGO").GetComponent<INGameGUI>().setFirefallBonus();
			break;
		case BonusType.HoneyBonus:
			GameObject.Find("InGameGuiGO").GetComponent<INGameGUI>().setHoneyBonus();
			break;
		case BonusType.LightingBonus:
			GameObject.Find("InGameGuiGO").GetComponent<INGameGUI>().setLightingBonus();
			break;
		case BonusType.ReloadBonus:
			GameObject.Find("PlayerManowar").GetComponent<PlayerBevaviour>().setReloadBonus();
			break;
		}
		
		GameGuiEventsHandler.instance.setBonusString(bonus.ToString());
		
		Invoke("updateBonusHuds", 1.0f);
		
	}

	private void updateBonusHuds() {
		BonusType bonus = _bonusesForDeleting.Dequeue();
		_bonusStack.Remove(bonus);
		
		GameGuiEventsHandler.instance.updateBonusHuds(_bonusStack, bonus.ToString());		
	}
	
}
