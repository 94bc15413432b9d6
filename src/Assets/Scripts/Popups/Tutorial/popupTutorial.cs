/*
 * Tutorial popup whose text and button action depend on TutorialManager.currentStage. Before
 * CANNON_SELECT_STAGE it shows only a "ToBattle" button. From that stage on it shows a try-again
 * title and message.
 */
using UnityEngine;

public class popupTutorial : popupBase {
	private UILabel _titleLabel;
	private UILabel _messageLabel;
    private UILabel _okButtonLabel;
	
	// Use this for initialization
	void Awake () {
		base.init();
		
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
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
		// The comparison relies on the declared order of TutorialStage: every stage declared
		// before CANNON_SELECT_STAGE gets an empty title and message.
		if(TutorialManager.instance.currentStage < TutorialStage.CANNON_SELECT_STAGE) {
			_titleLabel.text = string.Empty;
			_messageLabel.text = string.Empty;
			_okButtonLabel.text = StringsManager.instance.getString("ToBattle");
		} else {
			_titleLabel.text = StringsManager.instance.getString("TutorialTryAgainPopupName");
			_messageLabel.text = StringsManager.instance.getString("TutorialTryAgainPopupText");
			_okButtonLabel.text = StringsManager.instance.getString("TryAgain");
		}
	}


	private void onOk()
	{
		// Only INITIAL_STAGE starts the level and advances to SHOT_STAGE. Every other stage marks
		// isAfterRestart and restarts, including a stage before CANNON_SELECT_STAGE that showed
		// ToBattle.
		if(TutorialManager.instance.currentStage == TutorialStage.INITIAL_STAGE) {
			GameManager.instance.startLevel();
			TutorialManager.instance.setStage(TutorialStage.SHOT_STAGE);
		} else {
			// The flag is set before restart, so it is already true when the restart runs.
			TutorialManager.isAfterRestart = true;
			GameManager.instance.restart();
		}
		
		PopupManager.instance.closePopup(gameObject);
	}
}
