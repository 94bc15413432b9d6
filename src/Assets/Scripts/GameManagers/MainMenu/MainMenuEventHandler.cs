/*
 * Awake loads the player profile if it is not in memory yet. On the very first launch Start marks
 * the game as launched and goes straight to the tutorial location, skipping the rest of the menu
 * setup. On later visits it opens at most one screen, chosen from GameplayManager's flags in the
 * order shop, briefing, new location. Update keeps the new-difficulty popup up while its flag is
 * set.
 */
using UnityEngine;

// Main menu actions: the game's start, the menu's start button, starting the chosen battle location,
// answering GameplayManager's show* flags and showing/hiding the Facebook button.
public class MainMenuEventHandler : MonoBehaviour {

	public GameObject _fbButton;
	public GameObject _startButton;

	private static MainMenuEventHandler _inctance = null;
	public static MainMenuEventHandler instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(MainMenuEventHandler)) as MainMenuEventHandler;
			}

			return _inctance;
		}
	}

	void Awake() {
		// A null inventory is read as an unloaded profile, so the profile is loaded once and not
		// again on every menu visit.
		if (PlayerProfile.inventory == null) {
			PlayerProfile.load();
		}
	}

	void Start() {
		if (!GlobalConfig.instance.useFacebook) {
			hideFBButtonActive();
		}
		if (!PersistentData.isAlreadyLaunched()) {
			PersistentData.setAlreadyLaunched();
			GameplayManager.locationSingleplayer = "LocationTutorial";
			startGame();
			return;
		}
		_startButton.SetActive(!PostSignMenuButtonB.isStarted);
		ResourceManager.InitManowars();
		// The shop and briefing flags are cleared when used; showNewLocation is not cleared in
		// this class.
		if (GameplayManager.showShop) {
			GameplayManager.showShop = false;
			GUIScreensManager.instance.showScreen(ScreenType.Shop);
		} else if (GameplayManager.showBrief) {
			GameplayManager.showBrief = false;
			GUIScreensManager.instance.showScreen(ScreenType.Company);
		} else if (GameplayManager.showNewLocation) {
			GUIScreensManager.instance.showScreen(ScreenType.FullMap);
		}
	}

	void Update() {
		// This class does not clear the flag, so the popup opens again each time no popup is open,
		// until other code clears it.
		if (GameplayManager.showNewDifficulty && !PopupManager.instance.isPopupActive()) {
			PopupManager.instance.showPopup(MainMenu.I._newDifficulty);
		}
	}

	public void onStart() {
		// isStarted is static, so the start button stays hidden when the menu reloads during the
		// same run.
		PostSignMenuButtonB.isStarted = true;
		_startButton.SetActive(false);
	}

	public void startGame() {
		GameplayManager.isGame = true;
		Application.LoadLevel(GameplayManager.locationSingleplayer);
	}

	public void showFBButtonActive() {
		// Even when called directly, the button is shown only if the config allows Facebook.
		if (_fbButton != null && GlobalConfig.instance.useFacebook) {
			_fbButton.SetActive(true);
		}
	}

	public void hideFBButtonActive() {
		if (_fbButton != null) {
			_fbButton.SetActive(false);
		}
	}
}
