/*
 * Shows a closable message whose two labels come from public fields rather than path lookups and
 * are resized in Awake.
 */
using UnityEngine;

public class popupNotEnoughMoney : popupBase {

	public UILabel _messageLabel;
	public UILabel _okButtonLabel;
	
	void Awake () {
		init();
		
		makeRelativeSize(_messageLabel);
		makeRelativeSize(_okButtonLabel);
		
		build();
		
		
	}
	
	private void build() {
		
	}
	
	void onOk() {
		PopupManager.instance.closePopup(gameObject);
	}
}
