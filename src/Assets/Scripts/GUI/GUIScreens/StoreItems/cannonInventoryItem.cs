/*
 * Fills one list row with a gun type's details. Awake caches the row's child sprites and labels by
 * name; buildInfo then sets the icon, title, damage and health from the string and balance tables
 * and picks the price style. Gold prices show the cost with a coins icon. Any other money type
 * gets dark text, a different frame and a rubies price with a diamonds icon.
 */
using UnityEngine;

public class cannonInventoryItem : storeItemBase 
{
	private UISprite _backgroundSprite;
	private UISprite _cannonIcon;
	private UISprite _moneyIcon;

	private UILabel _cannonName;
	private UILabel _damageLabel;
	private UILabel _healthLabel;
	private UILabel _moneyLabel;

	private GunTypes _gunType;

	void Awake()
	{
		base.init();

		// Children are found by exact name, including the lowercase "healthlabel"; a missing child
		// makes GetComponent throw.
		_backgroundSprite = transform.FindChild("background").GetComponent<UISprite>();
		_cannonIcon = transform.FindChild("cannonIcon").GetComponent<UISprite>();
		_moneyIcon = transform.FindChild("moneyIcon").GetComponent<UISprite>();

		_cannonName = transform.FindChild("cannonName").GetComponent<UILabel>();
		makeRelativeSize(_cannonName);
		_damageLabel = transform.FindChild("damageLabel").GetComponent<UILabel>();
		_healthLabel = transform.FindChild("healthlabel").GetComponent<UILabel>();
		_moneyLabel = transform.FindChild("moneyLabel").GetComponent<UILabel>();
	}


	void makePixelPerfect()
	{
		_cannonIcon.MakePixelPerfect();
		_moneyIcon.MakePixelPerfect();
	}

	public void buildInfo(GunTypes gunType)
	{
		_gunType = gunType;

		// The icon sprite is looked up by the enum name, so each GunTypes value needs a sprite of
		// that name.
		_cannonIcon.spriteName = _gunType.ToString();

		_cannonName.text = StringsManager.instance.getItemInfo(_gunType.ToString()).title;
		_damageLabel.text = Balance.instance.cannons[_gunType].damage.ToString();
		_healthLabel.text = Balance.instance.cannons[_gunType].health.ToString();

		if (Balance.instance.cannons[_gunType].moneyType == MoneyType.Gold)
		{
			_moneyLabel.text = Balance.instance.cannons[_gunType].cost.ToString();
			_moneyIcon.spriteName = "Gui_coins_icon";
		}
		else
		{
			// This branch covers every money type other than Gold.
			_cannonName.color = new Color32(69,33,9,255);
			_damageLabel.color = new Color32(69,33,9,255);
			_healthLabel.color = new Color32(69,33,9,255);
			_moneyLabel.color = new Color32(69,33,9,255);

			_backgroundSprite.spriteName = "Gui_armory_and_inventjry_item_frame_left_-1_donat";
			_moneyLabel.text = Balance.instance.cannons[_gunType].costRubies.ToString();
			_moneyIcon.spriteName = "Diamonds";
		}

		// This runs makePixelPerfect by name after 0.01 seconds, so renaming that method stops the
		// resize without a compile error.
		Invoke("makePixelPerfect", 0.01f);
	}

	void onClick()
	{
	}
}
