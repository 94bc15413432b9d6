/*
 * Gameplay code calls the update, display and setState methods here, and they pass the values on
 * to the HUD components. Awake registers the instance and hides the transient labels; Start then
 * runs either the tutorial opening, paused behind a popup, or the normal level start. Every button
 * handler goes through canPress, which refuses while controls are disabled, a popup is open or the
 * player ship cannot be found. showFinishPopup ends the round only once, and loadMenu resets the
 * GameplayManager flags before the main menu loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The battle HUD: health bars, cannon buttons with their reload/repair indicators, repair and bonus
// buttons, damage numbers, the pause button and the round's popups. Sits on the HUD view's root;
// its buttons (UIButtonMessage, target the root) call the on...Button handlers below.
public class GameGuiEventsHandler : MonoBehaviour {

	// popup prefabs
	public GameObject _tutorialPopup;
	public GameObject _tutorialBattlePopup;
	public GameObject _languagePopup;
	public GameObject _pausePopup;
	public GameObject _missionCompletePopup;
	public GameObject _missionCompleteTutorialPopup;
	public GameObject _missionFailedPopup;

	// HUD parts
	public CannonButtonHUD _cannonButton1;
	public CannonButtonHUD _cannonButton2;
	public CannonButtonHUD _cannonButton3;
	public HealthBarHUD _playerHealthBar;
	public HealthBarHUD _enemyHealthBar;
	public GameObject _repairButton;
	public GameObject _pauseButton;
	public GameObject[] _bonusButtons;
	public UILabel _enemyDmgLabel;
	public UILabel _playerDmgLabel;
	public UILabel _bonusLabel;

	/// <summary>
	/// Set only by disableControls and never cleared here, so for the rest of the scene the repair
	/// button stays hidden and canPress returns false.
	/// </summary>
	private bool _controlsDisabled;
	/// <summary>
	/// Makes only the first showFinishPopup call in a scene act, so a late win or loss report
	/// cannot open a second popup.
	/// </summary>
	private bool _finishShown;

	/// <summary>
	/// Awake overwrites this cache, so a new scene's handler replaces a destroyed one; the getter
	/// can still return null if no handler is in the scene.
	/// </summary>
	private static GameGuiEventsHandler _inctance = null;
	public static GameGuiEventsHandler instance {
		get {
			if (_inctance == null) {
				_inctance = FindObjectOfType(typeof(GameGuiEventsHandler)) as GameGuiEventsHandler;
			}
			return _inctance;
		}
	}

	/// <summary>
	/// Awake runs before Start and before gameplay calls arrive: it hides the damage and bonus
	/// labels, hides the repair button and, through the empty list, turns off every bonus button.
	/// </summary>
	void Awake () {
		_inctance = this;

		hideEnemyDmg();
		hidePlayerDmg();
		hideBonusString();
		setRepairEnable(false);
		updateBonusHuds(new List<BonusType>(), string.Empty);
	}

	void Start () {
		// The restart flag is read and cleared at once, so only this Start sees it.
		bool restarted = GameplayManager.isRestart;
		GameplayManager.isRestart = false;
		GameplayManager.isGame = true;

		if (TutorialManager.instance.enabledNow) {
			// the tutorial battle waits for its popup; the language is chosen first on the first launch
			GameplayManager.isPaused = true;
			TutorialManager.instance.setStage(TutorialStage.INITIAL_STAGE);
			setCannonButtonEnabled(_cannonButton1, false, false);
			setCannonButtonEnabled(_cannonButton2, false, false);
			setCannonButtonEnabled(_cannonButton3, false, false);

			// The language popup appears only on a fresh run before the first tutorial chapter is
			// done; otherwise the tutorial popup follows after 1 s through Invoke, which calls
			// initTutorial by its name.
			if (!restarted && !TutorialManager.instance.firstTutorialChapterCompleted) {
				PopupManager.instance.showPopup(_languagePopup);
			}
			else {
				Invoke("initTutorial", 1.0f);
			}
		}
		else {
			GameManager.instance.startLevel();
			StartCoroutine(disableEmptyCannonButtons());
		}
	}

	// an empty slot's button is off (the player's cannons exist after PlayerBevaviour's Start)
	private IEnumerator disableEmptyCannonButtons() {
		yield return null;
		PlayerBevaviour player = playerBehaviour;
		// Only the three slots are checked; an inactive slot's button is switched off with its
		// texture changed, and the active ones are left as they are.
		for (int i = 0; i < 3; i++) {
			if (!player.weapons[i].isActive) {
				setCannonButtonEnabled(cannonButton(i), false, true);
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke from Start, so renaming it breaks that call.
	/// </summary>
	public void initTutorial() {
		TutorialManager.instance.setStage(TutorialStage.INITIAL_STAGE);
		PopupManager.instance.showPopup(_tutorialPopup);
	}

	#region health
	public void initPlayerHealthBar(float maxHealth) {
		_playerHealthBar.init(maxHealth);
	}

	public void initEnemyHealthBar(float maxHealth) {
		_enemyHealthBar.init(maxHealth);
	}

	public void updatePlayerHealthBar(float cur, float max) {
		_playerHealthBar.setValue(cur, max, true);
	}

	/// <summary>
	/// The caller chooses smoothing for the enemy bar, while the player bar is always smooth.
	/// </summary>
	public void updateEnemyHealthBar(float cur, float max, bool smooth) {
		_enemyHealthBar.setValue(cur, max, smooth);
	}

	public void updateCannon1Health(float cur, float max) {
		_cannonButton1.setHealth(cur, max);
	}

	public void updateCannon2Health(float cur, float max) {
		_cannonButton2.setHealth(cur, max);
	}

	public void updateCannon3Health(float cur, float max) {
		_cannonButton3.setHealth(cur, max);
	}
	#endregion

	#region damage numbers
	public void displayEnemyDmg(int dmg) {
		showDmg(_enemyDmgLabel, "-" + dmg, new Color(1f, 1f, 1f, 1f), "hideEnemyDmg");
	}

	public void displayEnemyCriticalDmg(int dmg) {
		showDmg(_enemyDmgLabel, StringsManager.instance.getString("Critical") + " -" + dmg, new Color(1f, 0.2f, 0.2f, 1f), "hideEnemyDmg");
	}

	public void displayEnemyIceDmg(int dmg) {
		showDmg(_enemyDmgLabel, "-" + dmg, new Color(0.4f, 0.8f, 1f, 1f), "hideEnemyDmg");
	}

	public void displayEnemyFireDmg(int dmg) {
		showDmg(_enemyDmgLabel, "-" + dmg, new Color(1f, 0.55f, 0.1f, 1f), "hideEnemyDmg");
	}

	public void displayPlayerDmg(int dmg) {
		showDmg(_playerDmgLabel, "-" + dmg, new Color(1f, 1f, 1f, 1f), "hidePlayerDmg");
	}

	public void displayPlayerCriticalDmg(int dmg) {
		showDmg(_playerDmgLabel, StringsManager.instance.getString("Critical") + " -" + dmg, new Color(1f, 0.2f, 0.2f, 1f), "hidePlayerDmg");
	}

	/// <summary>
	/// CancelInvoke before Invoke restarts the 1 s timer, so a series of hits keeps the label up
	/// until 1 s after the last one; hideMethod must name one of the hide methods here.
	/// </summary>
	private void showDmg(UILabel label, string text, Color color, string hideMethod) {
		label.text = text;
		label.color = color;
		label.gameObject.SetActive(true);
		CancelInvoke(hideMethod);
		Invoke(hideMethod, 1.0f);
	}

	private void hideEnemyDmg() {
		_enemyDmgLabel.gameObject.SetActive(false);
	}

	private void hidePlayerDmg() {
		_playerDmgLabel.gameObject.SetActive(false);
	}
	#endregion

	#region bonuses
	// one button per bonus in the stack (newest first); usedBonus is the bonus just spent
	public void updateBonusHuds(List<BonusType> bonuses, string usedBonus) {
		// Example: 3 buttons and bonuses [Fire, Ice] make buttons 0 and 1 active with the sprites
		// "bonus_Fire" and "bonus_Ice" and localised labels, and button 2 inactive; bonuses beyond
		// the button count are not shown.
		for (int i = 0; i < _bonusButtons.Length; i++) {
			bool has = i < bonuses.Count;
			_bonusButtons[i].SetActive(has);
			if (!has) {
				continue;
			}
			_bonusButtons[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "bonus_" + bonuses[i].ToString();
			_bonusButtons[i].transform.FindChild("label").GetComponent<UILabel>().text = StringsManager.instance.getString(bonuses[i].ToString());
		}

		// The bonus label is hidden early only when it shows the localised name of the bonus just
		// used; the check compares localised texts, and an empty usedBonus skips it.
		if (usedBonus != string.Empty && _bonusLabel.text == StringsManager.instance.getString(usedBonus)) {
			CancelInvoke("hideBonusString");
			hideBonusString();
		}
	}

	/// <summary>
	/// Each call shows the new text and restarts the 2 s hide timer.
	/// </summary>
	public void setBonusString(string bonus) {
		_bonusLabel.text = StringsManager.instance.getString(bonus);
		_bonusLabel.gameObject.SetActive(true);
		CancelInvoke("hideBonusString");
		Invoke("hideBonusString", 2.0f);
	}

	private void hideBonusString() {
		_bonusLabel.gameObject.SetActive(false);
	}
	#endregion

	#region cannon states
	public void setCannonState(int index, CannonState state, float time) {
		cannonButton(index).setState(state, time);
	}

	public void setStateForCannon1(CannonState state, float time) {
		setCannonState(0, state, time);
	}

	public void setStateForCannon2(CannonState state, float time) {
		setCannonState(1, state, time);
	}

	public void setStateForCannon3(CannonState state, float time) {
		setCannonState(2, state, time);
	}

	public void pauseCannonState(int index) {
		cannonButton(index).pauseState();
	}

	public void resumeCannonState(int index) {
		cannonButton(index).resumeState();
	}

	public void setRepairEnable(bool enabled) {
		// After disableControls the button stays hidden even when enabled is true.
		_repairButton.SetActive(enabled && !_controlsDisabled);
	}
	#endregion

	#region round end
	/// <summary>
	/// The true argument also reaches inactive children, so every UIButtonMessage stops sending,
	/// and canPress would refuse anyway through _controlsDisabled.
	/// </summary>
	public void disableControls() {
		_controlsDisabled = true;
		setRepairEnable(false);
		foreach (UIButtonMessage message in GetComponentsInChildren<UIButtonMessage>(true)) {
			message.enabled = false;
		}
	}

	public void showFinishPopup(bool isWin) {
		if (_finishShown) {
			return;
		}
		_finishShown = true;
		disableControls();
		// The pause and the disabled controls come before the popup, so nothing in the battle
		// reacts while it is open.
		GameplayManager.isPaused = true;

		bool tutorial = TutorialManager.instance.enabledNow;
		if (isWin) {
			SoundFactory.I.playWinSound();
			if (tutorial) {
				// The tutorial's gold bonus is paid only while the first tutorial chapter is not
				// yet completed.
				if (!TutorialManager.instance.firstTutorialChapterCompleted) {
					PlayerProfile.adjustGold(Balance.instance.tutorialBonus);
				}
				TutorialManager.isAfterRestart = false;
				PopupManager.instance.showPopup(_missionCompleteTutorialPopup);
			}
			else {
				PopupManager.instance.showPopup(_missionCompletePopup);
			}
		}
		else if (tutorial) {
			// the tutorial's popup offers to try again (the enemy then starts half sunk)
			PopupManager.instance.showPopup(_tutorialPopup);
		}
		else {
			// A normal loss is recorded against the current mission before the popup opens.
			PlayerProfile.missionFailed(PlayerProfile.getPlayerProgress().currentMission);
			PopupManager.instance.showPopup(_missionFailedPopup);
		}
	}

	// back to the main menu (showShop / showNewLocation were set by the caller or the round)
	public void loadMainMenu(bool showBrief) {
		loadMenu(showBrief);
	}

	// back to the main menu's map with the mission briefing
	public void loadMainMenuBrief(bool showBrief) {
		loadMenu(showBrief);
	}

	/// <summary>
	/// The flags are set before LoadLevel so that the menu's Start reads showBrief and sees the
	/// battle as over.
	/// </summary>
	private void loadMenu(bool showBrief) {
		GameplayManager.showBrief = showBrief;
		GameplayManager.isGame = false;
		GameplayManager.isRestart = false;
		TutorialManager.isAfterRestart = false;
		Application.LoadLevel("MainMenu");
	}
	#endregion

	#region button handlers
	public void onFirstCannonButton() {
		if (canPress(_cannonButton1)) playerBehaviour.onFirstCannon();
	}

	public void onSecondCannonButton() {
		if (canPress(_cannonButton2)) playerBehaviour.onSecondCannon();
	}

	public void onThirdCannonButton() {
		if (canPress(_cannonButton3)) playerBehaviour.onThirdCannon();
	}

	public void onRepairButton() {
		if (!canPress(_repairButton.transform)) {
			return;
		}
		// Repair acts on the currently selected weapon, and a negative index means that none is
		// selected.
		int index = PlayerBevaviour.currentWeapon;
		if (index < 0) {
			return;
		}
		Cannon cannon = playerBehaviour.weapons[index];
		// Refuses when the cannon is inactive, already at full health, or its button is not in
		// NormalState (reloading or repairing).
		if (!cannon.isActive || cannon.health.curHealth >= cannon.health.maxHealth
			|| cannonButton(index).currentState != CannonState.NormalState) {
			return;
		}
		// The button is hidden before the repair starts, so a second tap cannot start another
		// repair.
		setRepairEnable(false);
		playerBehaviour.onRepair();
	}

	public void onBonus1() { activateBonus(0); }

	public void onBonus2() { activateBonus(1); }

	public void onBonus3() { activateBonus(2); }

	/// <summary>
	/// The index is the button's position, which updateBonusHuds matches to the bonus stack.
	/// </summary>
	private void activateBonus(int index) {
		if (canPress(_bonusButtons[index].transform)) {
			BonusManager.instance.activateBonus(index);
		}
	}

	public void onPauseButton() {
		if (!canPress(_pauseButton.transform)) {
			return;
		}
		// The game is paused before the pause popup is created.
		GameManager.instance.pause();
		PopupManager.instance.showPopup(_pausePopup);
	}
	#endregion

	private bool canPress(Component button) {
		// These checks come first, so a refused press never looks up the button's UIButtonMessage,
		// which the button must carry.
		if (_controlsDisabled || PopupManager.instance.isPopupActive() || playerBehaviour == null) {
			return false;
		}
		UIButtonMessage message = button.GetComponent<UIButtonMessage>();
		return message.enabled;
	}

	private void setCannonButtonEnabled(CannonButtonHUD button, bool enabled, bool changeTexture) {
		GUIUtils.setButtonEnabled(button.transform, enabled, changeTexture);
	}

	private CannonButtonHUD cannonButton(int index) {
		// Indexes 0 to 2 map to the three buttons, and any other index gives null.
		return index == 0 ? _cannonButton1 : (index == 1 ? _cannonButton2 : (index == 2 ? _cannonButton3 : null));
	}

	private PlayerBevaviour playerBehaviour {
		get {
			// The ship is looked up by name on every access, and the result is null while no
			// "PlayerManowar" exists.
			GameObject go = GameObject.Find("PlayerManowar");
			return go != null ? go.GetComponent<PlayerBevaviour>() : null;
		}
	}
}
