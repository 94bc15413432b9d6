/*
 * Announces a newly available difficulty. Awake hides the ad banner, caches and resizes the
 * widgets, and calls build. Ok clears GameplayManager.showNewDifficulty, brings the banner back at
 * the top right and closes the popup.
 */
using UnityEngine;

public class popupNewDifficulty : popupBase {

	private UILabel _titleLabel, _diffNameLabel, _buttonLabel, _messageLabel;
	
	private UISprite _diffIcon;
	
	void Awake () {
		init();
		
		ADManager.instance.hideBanner();
		
		_diffIcon = transform.FindChild("Camera/Anchor/Panel/levelIcon").GetComponent<UISprite>();

		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		makeRelativeSize(_messageLabel);
		
		_diffNameLabel = transform.FindChild("Camera/Anchor/Panel/diffNameLabel").GetComponent<UILabel>();
		makeRelativeSize(_diffNameLabel);
		
		_buttonLabel = transform.FindChild("Camera/Anchor/Panel/Button/label").GetComponent<UILabel>();
		makeRelativeSize(_buttonLabel);		
		
		build();
		
		if (SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136, 640, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
	}	

	private void build() {
		_buttonLabel.text = StringsManager.instance.getString("Ok");
		_titleLabel.text = StringsManager.instance.getString("NewDifficultyTitle");

        // Extreme is checked first, so when both are available the popup shows Bang with icon_3;
        // Hard with icon_2 appears only when extreme is not available. If neither is available,
        // the name label and icon keep their scene values, while the title and message are still
        // set.
        if (PersistentData.getExtremeAvailable()) {
            _diffNameLabel.text = StringsManager.instance.getString("Bang");
            _diffIcon.spriteName = "icon_3";
        }
        else if (PersistentData.getHardAvailable()) {
			_diffNameLabel.text = StringsManager.instance.getString("Hard");
			_diffIcon.spriteName = "icon_2";
		}
		
		_messageLabel.text = StringsManager.instance.getString("NewDifficultyMessage");
		
		
	}
	
	void onOk() {
		GameplayManager.showNewDifficulty = false;
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);
		PopupManager.instance.closePopup(gameObject);
	}
}
