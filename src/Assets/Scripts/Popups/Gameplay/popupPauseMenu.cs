/*
 * Pause popup whose Awake finds six child labels, resizes them and fills them with localized text,
 * and opens the "pause_menu" placement while building. Resume, replay, menu and shop each close
 * the popup after acting. Resume continues the game and replay restarts it. Menu and shop both
 * leave for the main menu. More games either opens an external page or, offline or in the editor,
 * swaps this popup for the network popup.
 */
using UnityEngine;

public class popupPauseMenu : popupBase {
	private UILabel _titleLabel;
	private UILabel _resumeLabel;
	private UILabel _menuLabel;
    private UILabel _replayLabel;
    private UILabel _moreLabel;
    private UILabel _shopLabel;
	
	// Use this for initialization
	void Awake () {
		base.init();
		
		// Each path must exist in the prefab, because FindChild returns null for a missing child
		// and the chained GetComponent call would then throw.
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
		_resumeLabel = transform.FindChild("Camera/Anchor/Panel/ResumeButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_resumeLabel);
		_menuLabel = transform.FindChild("Camera/Anchor/Panel/MenuButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_menuLabel);
        _replayLabel = transform.FindChild("Camera/Anchor/Panel/ReplayButton/label").GetComponent<UILabel>();
        base.makeRelativeSize(_replayLabel);
        _moreLabel = transform.FindChild("Camera/Anchor/Panel/MoreButton/label").GetComponent<UILabel>();
        base.makeRelativeSize(_moreLabel);
        _shopLabel = transform.FindChild("Camera/Anchor/Panel/ShopButton/label").GetComponent<UILabel>();
        base.makeRelativeSize(_shopLabel);

		if(SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136f, 640f, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		// build writes to all six labels, so it has to stay after every lookup above.
		build();
	}
	
	private void build()
	{
		_titleLabel.text = StringsManager.instance.getString("Pause");
		_resumeLabel.text = StringsManager.instance.getString("Resume");
		_menuLabel.text = StringsManager.instance.getString("MainMenu");
        _shopLabel.text = StringsManager.instance.getString("Shop");
        _replayLabel.text = StringsManager.instance.getString("Replay");
        _moreLabel.text = StringsManager.instance.getString("MoreGames");

        // build runs once, from Awake, so the placement opens once per popup instance.
        BangPlayHavenManager.openPlacement("pause_menu", true);
	}

	private void onResume()
	{
		GameManager.instance.resume();
		PopupManager.instance.closePopup(gameObject);
	}

    private void onReplay()
    {
        ADManager.instance.hideBanner();
        AnalyticsManager.instance.buttonPressedEvent("Game. Replay");
        
        // The ambient music is restarted before the game restarts, and only when the stored music
        // toggle is on.
        if (PersistentData.GetMusicToggle())
		{
			GameObject.Find("AmbientMusicGO").GetComponent<AudioSource>().Play();
		}
        
		GameManager.instance.restart();
        PopupManager.instance.closePopup(gameObject);
    }

	private void onMainMenu()
	{
        ADManager.instance.hideBanner();
        AnalyticsManager.instance.buttonPressedEvent("Pause popup. Menu");
		// The in-game flag is cleared and controls are disabled before the main menu loads.
		GameplayManager.isGame = false;
		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenu(false);
		PopupManager.instance.closePopup(gameObject);
	}

    private void onShop()
    {
        ADManager.instance.hideBanner();
        // Follows the same path as the menu button, except that showShop is already true when
        // loadMainMenu runs.
        GameplayManager.showShop = true;
        AnalyticsManager.instance.buttonPressedEvent("Pause popup. Shop");
        GameplayManager.isGame = false;
        GameGuiEventsHandler.instance.disableControls();
        GameGuiEventsHandler.instance.loadMainMenu(false);
        PopupManager.instance.closePopup(gameObject);
    }

    private void onMoreGames()
    {
        AnalyticsManager.instance.buttonPressedEvent("Game. MoreGames");
        string url = "https://play.google.com/store/apps/developer?id=Sample+Studio";

        // In the editor this branch is always taken, so the page opens only in a player with a
        // network connection. Offline, the pause popup closes before the network popup is shown.
        if(Application.internetReachability == NetworkReachability.NotReachable || Application.isEditor) {
           PopupManager.instance.closePopup(gameObject);
           PopupManager.instance.showPopup(PopupManager.instance._networkPopup);
        } else {
            Application.OpenURL(url);
        }
    }
}
