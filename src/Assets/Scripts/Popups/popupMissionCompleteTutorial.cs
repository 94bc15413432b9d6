/*
 * Victory popup for the tutorial: shows three localized texts and, on Ok, records tutorial
 * progress and returns to the main menu. Awake caches and resizes the labels, stretches the fade
 * texture to 1136 by 640 on iPhone5, and calls build.
 */
using UnityEngine;

public class popupMissionCompleteTutorial : popupBase {
	
	private UILabel _titleLabel, _messageLabel, _okButtonLabel;
	
	void Awake () {
		init();
		
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		makeRelativeSize(_messageLabel);
		_okButtonLabel = transform.FindChild("Camera/Anchor/Panel/OkButton/label").GetComponent<UILabel>();
		makeRelativeSize(_okButtonLabel);		
		
		if (SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136, 640, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
        build();
	}
	
	private void build() {
		_titleLabel.text = StringsManager.instance.getString("TutorialVictoryPopupName");
		_messageLabel.text = StringsManager.instance.getString("TutorialVictoryPopupText");
		_okButtonLabel.text = StringsManager.instance.getString("Continue");
	}

	
	void onOk() {
        // The first chapter is always marked done here, and the tutorial is switched off only once
        // the second chapter is also marked done. The analytics event name matches the one sent by
        // the regular victory popup's Next button.
        TutorialManager.instance.firstTutorialChapterCompleted = true;
        if (TutorialManager.instance.secondTutorialChapterCompleted) {
            TutorialManager.instance.enabledNow = false;
        }
        AnalyticsManager.instance.buttonPressedEvent("Win popup. Next");

		GameplayManager.isGame = false;
		GameGuiEventsHandler.instance.disableControls();
		GameGuiEventsHandler.instance.loadMainMenuBrief(true);
		PopupManager.instance.closePopup(gameObject);
	}
	
}
