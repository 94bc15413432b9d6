/*
 * Final tutorial popup that shows a localized completion title and message. Its Next button
 * switches to the full map screen, shows the top-right banner and then closes the popup.
 */
using UnityEngine;

public class popupTutorialComplete : popupBase {
	private UILabel _titleLabel;
	private UILabel _messageLabel;
    private UILabel _nextButtonLabel;

	// Use this for initialization
	void Awake () {
		base.init();

		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_messageLabel);
		_nextButtonLabel = transform.FindChild("Camera/Anchor/Panel/ButtonNext/label").GetComponent<UILabel>();
		base.makeRelativeSize(_nextButtonLabel);
		
		if(SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136f, 640f, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		build();
	}
	
	private void build()
	{
		_messageLabel.text = StringsManager.instance.getString("TutorialFinish");
		_titleLabel.text = StringsManager.instance.getString("TutorialFinishTitle");
		_nextButtonLabel.text = StringsManager.instance.getString("Ok");
	}

	private void onNext()
	{
		// The map screen and the banner are set up before this popup closes, so the map is already
		// showing when the popup goes away.
		GUIScreensManager.instance.showScreen(ScreenType.FullMap);
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);
		PopupManager.instance.closePopup(gameObject);
	}
}
