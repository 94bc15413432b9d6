/*
 * Fills one cannon entry with its icon, title, damage and health from Balance. The price shown is
 * half the listed cost, and a click opens the cannon info popup instead of selecting the cannon in
 * the shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class cannonPlayerItem : storeItemBase
{
	private UISprite _backgroundSprite;

	private UISprite _cannonIcon;

	private UISprite _moneyIcon;

	private UILabel _cannonName;

	private UILabel _damageLabel;

	private UILabel _healthLabel;

	private UILabel _moneyLabel;

	private GunTypes _gunType;

	private void Awake()
	{
		base.init();
		_backgroundSprite = base.transform.FindChild("background").GetComponent<UISprite>();
		_cannonIcon = base.transform.FindChild("cannonIcon").GetComponent<UISprite>();
		_cannonName = base.transform.FindChild("cannonName").GetComponent<UILabel>();
		makeRelativeSize(_cannonName);
		_damageLabel = base.transform.FindChild("damageLabel").GetComponent<UILabel>();
		_healthLabel = base.transform.FindChild("healthlabel").GetComponent<UILabel>();
		_moneyLabel = base.transform.FindChild("moneyLabel").GetComponent<UILabel>();
		_moneyIcon = base.transform.FindChild("moneyIcon").GetComponent<UISprite>();
	}

	private void makePixelPerfect()
	{
		_cannonIcon.MakePixelPerfect();
	}

	public void buildInfo(GunTypes gunType)
	{
		_gunType = gunType;
		_cannonIcon.spriteName = _gunType.ToString();
		Invoke("makePixelPerfect", 0.01f);
		_cannonName.text = StringsManager.instance.getItemInfo(_gunType.ToString()).title;
		_damageLabel.text = Balance.instance.cannons[_gunType].damage.ToString();
		_healthLabel.text = Balance.instance.cannons[_gunType].health.ToString();
		if (Balance.instance.cannons[_gunType].moneyType == MoneyType.Gold)
		{
			// The price shown is half the listed one: a cost of 200 displays 100. Premium cannons
			// halve costRubies the same way below.
			_moneyLabel.text = (Balance.instance.cannons[_gunType].cost / 2).ToString();
			_moneyIcon.spriteName = "Gui_coins_icon";
		}
		else
		{
			_cannonName.color = new Color32(69, 33, 9, 255);
			_damageLabel.color = new Color32(69, 33, 9, 255);
			_healthLabel.color = new Color32(69, 33, 9, 255);
			_moneyLabel.color = new Color32(69, 33, 9, 255);
			_backgroundSprite.spriteName = "Gui_armory_and_inventjry_item_frame_left_-1_donat";
			_moneyLabel.text = (Balance.instance.cannons[_gunType].costRubies / 2).ToString();
			_moneyIcon.spriteName = "Diamonds";
		}
		// Unlike the shop cannon item, this entry blocks clicks during every tutorial stage until
		// the tutorial is completed.
		if (!TutorialManager.instance.isCompleted)
		{
			base.transform.GetComponent<BoxCollider>().enabled = false;
		}
	}

	private void onClick()
	{
		// A click does nothing before PostSignMenuButtonB.isStarted is true or while a popup is
		// already active, so no second popup opens over the first.
		if (!PostSignMenuButtonB.isStarted || PopupManager.instance.isPopupActive())
		{
			return;
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("Item type", _gunType.ToString());
		// The popup receives MainMenu.I._cannonInfo together with this entry's gun type.
		PopupManager.instance.showCannonPopup(MainMenu.I._cannonInfo, _gunType);
	}
}
