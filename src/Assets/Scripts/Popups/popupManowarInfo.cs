/*
 * Shows one manowar type's localized title and description, its icon, health, armor and price.
 * Awake caches the labels and sprites by path and stretches the fade texture on iPhone5. buildInfo
 * must then be called with the type to fill them, reading numbers from Balance.instance.manowars
 * and text from StringsManager. Buy and Cancel both only close the popup.
 */
using UnityEngine;

public class popupManowarInfo : popupBase {
	
	private UISprite _manowarIcon;
	
	private UISprite _moneyIcon, _rubiesIcon;
	
	private UILabel _titleLabel, _descLabel, _cancelButtonLabel;
	private UILabel _healthLabel, _armorLabel, _costLabel;

	private ManowarTypes _manowarType;
	
	void Awake () {
		init();

		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		// Only the title and cancel-button labels get relative sizing; the value labels keep their
		// scene scale.
		makeRelativeSize(_titleLabel);
		
		_cancelButtonLabel = transform.FindChild("Camera/Anchor/Panel/CancelButton/label").GetComponent<UILabel>();
		makeRelativeSize(_cancelButtonLabel);
				
		_manowarIcon = transform.FindChild("Camera/Anchor/Panel/manowarIcon").GetComponent<UISprite>();
		_rubiesIcon = transform.FindChild("Camera/Anchor/Panel/rubiesIcon").GetComponent<UISprite>();
		
		_costLabel = transform.FindChild("Camera/Anchor/Panel/costLabel").GetComponent<UILabel>();
		_moneyIcon = transform.FindChild("Camera/Anchor/Panel/moneyIcon").GetComponent<UISprite>();

		_healthLabel = transform.FindChild("Camera/Anchor/Panel/healthValue").GetComponent<UILabel>();
		_armorLabel = transform.FindChild("Camera/Anchor/Panel/armorValue").GetComponent<UILabel>();

		_descLabel = transform.FindChild("Camera/Anchor/Panel/descLabel").GetComponent<UILabel>();
		
		if (SystemManager.platform == BangPlatform.iPhone5) {
			transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale = new Vector3(1136, 640, transform.FindChild("Camera/Anchor/Panel/FadeTexture").transform.localScale.z);
		}	
	}
		
	/// <summary>
	/// The enum's name is used both as the key for the item text and as the icon sprite name.
	/// </summary>
	public void buildInfo(ManowarTypes manowarType) {
		_manowarType = manowarType;
		
		_titleLabel.text = StringsManager.instance.getItemInfo(_manowarType.ToString()).title;
		_descLabel.text = StringsManager.instance.getItemInfo(_manowarType.ToString()).desc;
		_cancelButtonLabel.text = StringsManager.instance.getString("Ok");

		_manowarIcon.spriteName = _manowarType.ToString();
		_manowarIcon.MakePixelPerfect();	
		
		_healthLabel.text = Balance.instance.manowars[_manowarType].health.ToString();
		_armorLabel.text = Balance.instance.manowars[_manowarType].armor.ToString();
		
		// A Gold price shows cost next to the money icon; any other money type shows costRubies
		// next to the rubies icon. Nothing in this class reactivates the icon hidden here, so it
		// stays hidden if buildInfo is called again on the same instance.
		if (Balance.instance.manowars[_manowarType].moneyType == MoneyType.Gold) {
			_costLabel.text = Balance.instance.manowars[_manowarType].cost.ToString();
			_rubiesIcon.gameObject.active = false;
		}	
		else {
			_moneyIcon.gameObject.active = false;
			_costLabel.text = Balance.instance.manowars[_manowarType].costRubies.ToString();
		}
	}
	
	void onBuy() {
		PopupManager.instance.closePopup(gameObject);
	}
	
	void onCancel() {
		PopupManager.instance.closePopup(gameObject);
	}
	
}
