/*
 * Defeat popup: build fills the localized texts and opens the game_over_screen placement through
 * BangPlayHavenManager. Its three buttons replay the round, go to the shop or go to the map. Awake
 * caches and resizes the labels, stretches the fade texture on iPhone5, then calls build once.
 */
using UnityEngine;

public class popupMissionFailed : popupBase {
	
	private UILabel _titleLabel, _messageLabel, _menuButtonLabel, _replayButtonLabel, _shopLabel;
	
	void Awake () {
		init();
		
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		makeRelativeSize(_messageLabel);
		_menuButtonLabel = transform.FindChild("Camera/Anchor/Panel/ButtonMenu/label").GetComponent<UILabel>();
		makeRelativeSize(_menuButtonLabel);
		_replayButtonLabel = transform.FindChild("Camera/Anchor/Panel/ButtonReplay/label").GetComponent<UILabel>();
		makeRelativeSize(_replayButtonLabel);
		_shopLabel = transform.FindChild("Camera/Anchor/Panel/ShopButton/label").GetComponent<UILabel>();
		makeRelativeSize(_shopLabel);
		
		if (SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136, 640, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
        build();
	}
	
	private void build() {
		_titleLabel.text = StringsManager.instance.getString("Lose");
		_messageLabel.text = StringsManager.instance.getString("BattleLose");
		_menuButtonLabel.text = StringsManager.instance.getString("Map");
		_replayButtonLabel.text = StringsManager.instance.getString("Replay");
		_shopLabel.text = StringsManager.instance.getString("Shop");

		// Runs on each build; since build is called only from Awake, the placement opens once per
		// popup instance.
		BangPlayHavenManager.openPlacement("game_over_screen",true);
	}
	
	void onReplay() {

        AnalyticsManager.instance.buttonPressedEvent("Lose popup. Replay");

		GameManager.instance.restart();
		PopupManager.instance.closePopup(gameObject);
	}
	
	void onShop() {
		// Unlike onMenu, which uses loadMainMenuBrief(true), the shop path sets showShop first and
		// calls loadMainMenu(false).
		GameplayManager.showShop = true;

        AnalyticsManager.instance.buttonPressedEvent("Lose popup. Shop");

		GameplayManager.isGame = false;
		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenu(false);
		PopupManager.instance.closePopup(gameObject);
	}
	
	void onMenu() {

        // isGame is cleared before the analytics event and the brief main-menu load. The victory
        // popups use the same sequence of clearing the flag, disabling controls and loading.
        GameplayManager.isGame = false;

        AnalyticsManager.instance.buttonPressedEvent("Lose popup. Menu");

		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenuBrief(true);
		PopupManager.instance.closePopup(gameObject);
	}
}
