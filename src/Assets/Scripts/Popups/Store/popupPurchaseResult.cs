/*
 * Reports the result of the last purchase by reading PurchaseManager.lastPurchaseStatus in build.
 * Success, cancellation and failure each set a title, a message and the Ok button text. Closing it
 * on an iPad or iPad3 also asks an existing bank popup to block purchases.
 */
using UnityEngine;

public class popupPurchaseResult : popupBase {
	private UILabel _titleLabel;
	private UILabel _messageLabel;
    private UILabel _buttonLabel;
	
	// Use this for initialization
	void Awake () {
		Debug.Log("popupPurchaseResult : awake");
		base.init();

		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
		_messageLabel = transform.FindChild("Camera/Anchor/Panel/messageLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_messageLabel);
		_buttonLabel = transform.FindChild("Camera/Anchor/Panel/Button/label").GetComponent<UILabel>();
		base.makeRelativeSize(_buttonLabel);
			
		if(SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136f, 640f, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		build();
	}
	
	private void build()
	{
		// Only these three statuses are handled. For any other status, the labels keep the text
		// the prefab holds.
		if(PurchaseManager.instance.lastPurchaseStatus == PurchaseStatus.PurchaseSuccessful) {
			_titleLabel.text = StringsManager.instance.getString("Done");
			_messageLabel.text = StringsManager.instance.getString("PurchaseDone");
			_buttonLabel.text = StringsManager.instance.getString("Ok");
		} else if(PurchaseManager.instance.lastPurchaseStatus == PurchaseStatus.PurchaseCancelled) {
			_titleLabel.text = StringsManager.instance.getString("Warning");
			_messageLabel.text = StringsManager.instance.getString("PurchaseCancel");
			_buttonLabel.text = StringsManager.instance.getString("Ok");
		} else if(PurchaseManager.instance.lastPurchaseStatus == PurchaseStatus.PurchaseFailed) {
			_titleLabel.text = StringsManager.instance.getString("Warning");
			_messageLabel.text = StringsManager.instance.getString("PurchaseError");
			_buttonLabel.text = StringsManager.instance.getString("Ok");
		}
	}
	
	private void onOk()
	{
		PopupManager.instance.closePopup(gameObject);
		
		// The bank call runs after this popup is closed and only on the two iPad platforms. The
		// instance check skips it when no bank popup exists, since a missing or destroyed Unity
		// object tests false.
		if(SystemManager.platform == BangPlatform.iPad || SystemManager.platform == BangPlatform.iPad3) {
			if(popupBank.instance) {
				popupBank.instance.blockPurchases();
			}
		}
	}
}
