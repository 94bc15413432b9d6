/*
 * Read-only cannon details with a single Ok button. Awake caches the same panel labels and sprites
 * as the buy dialog plus a separate rubies icon, and it stretches the fade backdrop for the
 * iPhone5 platform value. buildInfo then fills the text and stats for one gun type and hides
 * whichever currency icon does not apply.
 */
using UnityEngine;

public class popupCannonInfo : popupBaseCannon
{
	UISprite _cannonIcon;
	UISprite _moneyIcon;
	UISprite _rubiesIcon;
	UILabel _titleLabel;
	UILabel _descLabel;
	UILabel _healthLabel;
	UILabel _armorLabel;
	UILabel _damageLabel;
	UILabel _cooldownLabel;
	UILabel _costLabel;
	UILabel _closeButtonLabel;
	
	GunTypes _gunType;
	
	void Awake () {
		init();
		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		_cannonIcon = transform.FindChild("Camera/Anchor/Panel/cannonIcon").GetComponent<UISprite>();
		_moneyIcon = transform.FindChild("Camera/Anchor/Panel/moneyIcon").GetComponent<UISprite>();
		_rubiesIcon = transform.FindChild("Camera/Anchor/Panel/rubiesIcon").GetComponent<UISprite>();
		_closeButtonLabel = transform.FindChild("Camera/Anchor/Panel/CloseButton/label").GetComponent<UILabel>();
		makeRelativeSize(_closeButtonLabel);
		_healthLabel = transform.FindChild("Camera/Anchor/Panel/healthValue").GetComponent<UILabel>();
		_armorLabel = transform.FindChild("Camera/Anchor/Panel/armorValue").GetComponent<UILabel>();
		_damageLabel = transform.FindChild("Camera/Anchor/Panel/damageValue").GetComponent<UILabel>();
		_cooldownLabel = transform.FindChild("Camera/Anchor/Panel/cooldownValue").GetComponent<UILabel>();
		_costLabel = transform.FindChild("Camera/Anchor/Panel/costLabel").GetComponent<UILabel>();
		_descLabel = transform.FindChild("Camera/Anchor/Panel/descLabel").GetComponent<UILabel>();

		// For this platform value, FadeTexture's x and y scale become 1136 by 640 and its z scale
		// is kept.
		if(SystemManager.platform == BangPlatform.iPhone5)
		{
			Transform t = transform.FindChild("Camera/Anchor/Panel/FadeTexture");
			t.transform.localScale = new Vector3(1136, 640, t.transform.localScale.z);
		}
	}
	
	public override void buildInfo(GunTypes gunType) {
		_gunType = gunType;
		// The labels are filled here, not in Awake, so each call rewrites them for the gun type
		// passed in.
		_closeButtonLabel.text = StringsManager.instance.getString("Ok");
		_titleLabel.text = StringsManager.instance.getItemInfo(gunType.ToString()).title;
		_descLabel.text = StringsManager.instance.getItemInfo(_gunType.ToString()).desc;
		_cannonIcon.spriteName = gunType.ToString();
		_cannonIcon.MakePixelPerfect();
	
		_healthLabel.text = Balance.instance.cannons[gunType].health.ToString();
		_armorLabel.text = Balance.instance.cannons[gunType].armor.ToString();
		_damageLabel.text = Balance.instance.cannons[gunType].damage.ToString();
		_cooldownLabel.text = Balance.instance.cannons[gunType].cooldown.ToString();

		// The two currency icons are separate objects, so one of them is deactivated. A gold
		// cannon hides the rubies icon and shows cost; any other money type hides the gold icon
		// and shows costRubies.
		if(Balance.instance.cannons[gunType].moneyType == MoneyType.Gold )
		{	
			_costLabel.text = Balance.instance.cannons[gunType].cost.ToString();
			_rubiesIcon.gameObject.active = false;
		} else {	
			_moneyIcon.gameObject.active = false;
			_costLabel.text = Balance.instance.cannons[gunType].costRubies.ToString();
		}
	}

	/// <summary>
	/// Closes without touching the profile or the tutorial state.
	/// </summary>
	void onClose()
	{
		PopupManager.instance.closePopup(gameObject);
	}
}
