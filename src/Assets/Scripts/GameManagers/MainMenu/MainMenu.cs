using UnityEngine;

/// <summary>
/// Holds scene references to menu popups and manowar slot scripts. Awake publishes the instance
/// through I.
/// </summary>
public class MainMenu : MonoBehaviour {
	public static MainMenu I;
	public GameObject _cannonInfo;
	public GameObject _settingsPopup;
	public GameObject _diffPopup;
	public GameObject _manowarInfo;
	public GameObject _creditsPopup;
	public GameObject _bankPopup;

	public GameObject _newMap;
	public GameObject _newDifficulty;

	public GameObject _languagePopup;

	// tutorial
	public GameObject _tutorialConfirm;
	public GameObject _tutorialPopup;
	public GameObject _tutorialBattlePopup;
	public GameObject _tutorialComplete;


	public GameObject _notEnoughMoney;

	// IOS 5
	public GameObject _diffPopupNew;
	public GameObject _creditsPopupNew;
	public GameObject _settingsPopupNew;
	public GameObject _bankPopupNew;

	// manowars slots script
	public ManowarSlotsScript manowar_slots_script;
	public ManowarSlotsScript manowar_slots_script2;

	void Awake(){
		I=this;
	}
}
