/*
 * Asks whether to play the tutorial map, with Yes and No buttons. Yes selects the tutorial
 * location, enables the tutorial, hides the GUI screens and starts the game through the main menu
 * handler. No only closes the popup.
 */
using UnityEngine;

public class popupTutorialConfirm : popupBase {
	private UILabel _titleLabel;
	private UILabel _messageLabel;
    private UILabel _okButtonLabel;
	private UILabel _cancelButtonLabel;

	// Use this for initialization
	void Awake () {
		base.init();

		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_messageLabel);
		_okButtonLabel = transform.FindChild("Camera/Anchor/Panel/OkButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_okButtonLabel);
		_cancelButtonLabel = transform.FindChild("Camera/Anchor/Panel/CancelButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_cancelButtonLabel);
		
		if(SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136f, 640f, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		build();
	}
	
	private void build()
	{
		_titleLabel.text = StringsManager.instance.getString("TutorialMapPopupName");
		_messageLabel.text = StringsManager.instance.getString("TutorialMapPopupText");
		_okButtonLabel.text = StringsManager.instance.getString("Yes");
		_cancelButtonLabel.text = StringsManager.instance.getString("No");
	}

	private void onOk()
	{
		// The location and enabledNow are set before startGame, so the game starts on the tutorial
		// location with the tutorial already on. showScreen(None) clears the current screen first.
		GameplayManager.locationSingleplayer = "LocationTutorial";
		
		TutorialManager.instance.enabledNow = true;
		GUIScreensManager.instance.showScreen(ScreenType.None);
		MainMenuEventHandler.instance.startGame();
		PopupManager.instance.closePopup(gameObject);
	}

	private void onCancel()
	{
		// Cancel changes no state, so the tutorial location and flag stay as they were.
		PopupManager.instance.closePopup(gameObject);
	}
}
