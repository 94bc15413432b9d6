/*
 * Battle tutorial popup with one localized message and an Ok button. Ok re-enables both cannon
 * buttons, turns the tutorial off and resumes the game, then closes the popup.
 */
using UnityEngine;

public class popupTutorialBattle : popupBase {
	private UILabel _titleLabel;
	private UILabel _messageLabel;
    private UILabel _okButtonLabel;
	
	// Use this for initialization
	void Awake () {
		base.init();

		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_messageLabel);
		_okButtonLabel = transform.FindChild("Camera/Anchor/Panel/OkButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_okButtonLabel);

		if(SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136f, 640f, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		build();
	}
	
	private void build()
	{
		_messageLabel.text = StringsManager.instance.getString("TutorialBattlePopupText");
		_okButtonLabel.text = StringsManager.instance.getString("Ok");
	}

	private void onOk()
	{
		// The cannon buttons are enabled before the tutorial is disabled and play resumes, so both
		// are usable as soon as the game continues.
		GUIUtils.setButtonEnabled(GameGuiEventsHandler.instance._cannonButton1.gameObject.transform, true, false);
		GUIUtils.setButtonEnabled(GameGuiEventsHandler.instance._cannonButton2.gameObject.transform, true, false);
		TutorialManager.instance.setEnabled(false);
		GameManager.instance.resume();
		PopupManager.instance.closePopup(gameObject);
	}
}
