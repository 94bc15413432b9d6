using UnityEngine;

// Main menu actions: start the chosen battle location, show/hide the Facebook button.
public class MainMenuEventHandler : MonoBehaviour {

	public GameObject _fbButton;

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

	void Start() {
		if (!GlobalConfig.instance.useFacebook) {
			hideFBButtonActive();
		}
	}

	public void startGame() {
		GameplayManager.isGame = true;
		Application.LoadLevel(GameplayManager.locationSingleplayer);
	}

	public void showFBButtonActive() {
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
