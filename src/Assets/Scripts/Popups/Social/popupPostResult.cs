/*
 * Shows the outcome of the last social post, using SocialPoster.currentStatus. Success and
 * cancellation use localized strings. Any other status shows a failure title with
 * SocialPoster.lastError as the message. Ok only closes the popup.
 */
using UnityEngine;

public class popupPostResult : popupBase {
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
        // The status is read once, when Awake calls build, so a status change while the popup is
        // open is not shown.
        if(SocialPoster.instance.currentStatus == PosterStatus.POST_SUCCESS) {
			_titleLabel.text = StringsManager.instance.getString("Done");
			_messageLabel.text = StringsManager.instance.getString("PostingFinished");
		} else if(SocialPoster.instance.currentStatus == PosterStatus.POST_CANCELLED) {
			_titleLabel.text = StringsManager.instance.getString("PostingCancelled");
			_messageLabel.text = StringsManager.instance.getString("PostingCancelled");
		} else {
			_titleLabel.text = StringsManager.instance.getString("PostingFailed");
			// The error text from SocialPoster is shown as it is, not looked up as a string key.
			_messageLabel.text = SocialPoster.lastError;
		}
		
        _okButtonLabel.text = StringsManager.instance.getString("Ok");
	}


	private void onOk()
	{
		PopupManager.instance.closePopup(gameObject);
	}
}
