/*
 * Sets up a popup that only shows the localized "Waiting" title, after base initialization, label
 * resizing and, on iPhone5, stretching the fade texture to 1136 by 640.
 */
using UnityEngine;

public class popupWaiting : popupBase {
	private UILabel _titleLabel;
	
	// Use this for initialization
	void Awake () {
		base.init();
		
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);

		if(SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136f, 640f, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}
		
		build();
	}
	
	private void build()
	{
		_titleLabel.text = StringsManager.instance.getString("Waiting");
	}
}
