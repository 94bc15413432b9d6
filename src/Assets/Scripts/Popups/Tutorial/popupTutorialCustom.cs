/*
 * Fills a tutorial popup's labels from the current tutorial stage and, on OK, either starts the
 * first level or restarts the game, then closes itself.
 */
using UnityEngine;

public class popupTutorialCustom : popupBase {
	private UILabel _titleLabel;
	private UILabel _messageLabel;
	private UILabel _okButtonLabel;

    private UISprite _shutter1;
    private UISprite _shutter2;

    // Use this for initialization
	void Awake () {
		base.init();

		_titleLabel = transform.FindChild("Camera/AnchorCenter/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/AnchorCenter/Panel/messageLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_messageLabel);
		_okButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/OkButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_okButtonLabel);
        _shutter1 = transform.FindChild("Camera/AnchorCenter/Panel/shutter1").GetComponent<UISprite>();
        _shutter2 = transform.FindChild("Camera/AnchorCenter/Panel/shutter2").GetComponent<UISprite>();
		
		// build writes to the labels found above, so it must run after those lookups.
		build();
	}
	
    private void build()
    {
		// Stages ordered before CANNON_SELECT_STAGE keep the prefab's title and message and only
		// relabel the button; later stages turn the popup into a retry prompt.
		if(TutorialManager.instance.currentStage < TutorialStage.CANNON_SELECT_STAGE) {
			_okButtonLabel.text = StringsManager.instance.getString("ToBattle");
		} else {
			_titleLabel.text = StringsManager.instance.getString("TutorialTryAgainPopupName");
			_messageLabel.text = StringsManager.instance.getString("TutorialTryAgainPopupText");
			_okButtonLabel.text = StringsManager.instance.getString("TryAgain");
		}
	}
	
	private void onOk()
	{
		// Only the initial stage starts the level and advances to SHOT_STAGE; every other stage
		// restarts.
		if(TutorialManager.instance.currentStage == TutorialStage.INITIAL_STAGE) {
			GameManager.instance.startLevel();
			TutorialManager.instance.setStage(TutorialStage.SHOT_STAGE);
		} else {
			// The flag is set before restart is called.
			TutorialManager.isAfterRestart = true;
			GameManager.instance.restart();
		}
		
		// Both branches close the popup.
		PopupManager.instance.closePopup(gameObject);
	}
}
