/*
 * Shows the NetworkTitle and NetworkMessage strings with an Ok button; Ok closes the popup and
 * resumes the game when it was opened outside a menu scene.
 */
using UnityEngine;

public class popupNetworkAvailable : popupBase {
	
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
		_okButtonLabel.text = StringsManager.instance.getString("Ok");
		_titleLabel.text = StringsManager.instance.getString("NetworkTitle");
		_messageLabel.text = StringsManager.instance.getString("NetworkMessage");
	}
	
	void onOk() {

		// The scene test is a case-sensitive substring match, so any scene whose name contains
		// Menu, such as MainMenu, skips resume. Every other scene resumes GameManager before the
		// close.
		if(!Application.loadedLevelName.Contains("Menu")){
			GameManager.instance.resume();
		}
		
		PopupManager.instance.closePopup(gameObject);
	}
	
}
