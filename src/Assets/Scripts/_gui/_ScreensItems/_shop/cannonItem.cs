/*
 * Fills one cannon entry in the shop list. Awake caches the child sprites and labels by name.
 * buildInfo records the gun type, sets the equipped or owned state, fills the icon, title, stats
 * and price from Balance and the strings table, and restricts clicks during tutorial stages. A
 * click forwards the gun type and the item's local y position to the shop screen.
 */
using UnityEngine;

public class cannonItem : storeItemBase
{
	private UISprite _backgroundSprite;

	private UISprite _cannonIcon;

	private UISprite _moneyIcon;

	private UISprite _equipIcon;

	private UISprite _haveIcon;

	private UILabel _cannonName;

	private UILabel _damageLabel;

	private UILabel _healthLabel;

	private UILabel _timeLabel;

	private UILabel _moneyLabel;

	private GunTypes _gunType;

	public GunTypes type
	{
		get
		{
			return _gunType;
		}
	}

	private void Awake()
	{
		base.init();
		_backgroundSprite = base.transform.FindChild("background").GetComponent<UISprite>();
		_cannonIcon = base.transform.FindChild("cannonIcon").GetComponent<UISprite>();
		_moneyIcon = base.transform.FindChild("moneyIcon").GetComponent<UISprite>();
		_equipIcon = base.transform.FindChild("equipIcon").GetComponent<UISprite>();
		_haveIcon = base.transform.FindChild("haveIcon").GetComponent<UISprite>();
		_cannonName = base.transform.FindChild("cannonName").GetComponent<UILabel>();
		makeRelativeSize(_cannonName);
		_damageLabel = base.transform.FindChild("damageLabel").GetComponent<UILabel>();
		_healthLabel = base.transform.FindChild("healthlabel").GetComponent<UILabel>();
		_timeLabel = base.transform.FindChild("timeLabel").GetComponent<UILabel>();
		_moneyLabel = base.transform.FindChild("moneyLabel").GetComponent<UILabel>();
	}

	public void buildInfo(GunTypes gunType)
	{
		_gunType = gunType;
		// While the tutorial runs, the two armory stages leave only cannon_03 clickable and the
		// inventory stage blocks every cannon item. This code only disables colliders and never
		// turns them back on.
		if (!TutorialManager.instance.isCompleted)
		{
			if (TutorialManager.instance.currentStage == TutorialStage.ARMORY_CATEGORY_STAGE || TutorialManager.instance.currentStage == TutorialStage.IN_ARMORY_STAGE)
			{
				if (_gunType != GunTypes.cannon_03)
				{
					base.transform.GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if (TutorialManager.instance.currentStage == TutorialStage.INVENTORY_STAGE)
			{
				base.transform.GetComponent<BoxCollider>().enabled = false;
			}
		}
		// A cannon in any of the three slots is EQUIPPED whatever the inventory holds. Inventory
		// ownership is checked for BUYED only when no slot matches.
		if (PersistentData.GetCannonTypeForSlot1() == _gunType || PersistentData.GetCannonTypeForSlot2() == _gunType || PersistentData.GetCannonTypeForSlot3() == _gunType)
		{
			state = ItemState.EQUIPPED;
			_equipIcon.gameObject.active = true;
			_haveIcon.gameObject.active = false;
		}
		else if (PlayerProfile.inventory.cannons.Contains(_gunType))
		{
			state = ItemState.BUYED;
			_equipIcon.gameObject.active = false;
			_haveIcon.gameObject.active = true;
		}
		else
		{
			state = ItemState.NORMAL;
			_equipIcon.gameObject.active = false;
			_haveIcon.gameObject.active = false;
		}
		// The sprite name is the enum name itself, so the atlas needs a sprite named after each
		// GunTypes value shown.
		_cannonIcon.spriteName = _gunType.ToString();
		_cannonName.text = StringsManager.instance.getItemInfo(gunType.ToString()).title;
		_damageLabel.text = Balance.instance.cannons[_gunType].damage.ToString();
		_healthLabel.text = Balance.instance.cannons[_gunType].health.ToString();
		_timeLabel.text = Balance.instance.cannons[_gunType].cooldown.ToString();
		// Gold-priced cannons show cost with the coin icon. Any other money type shows costRubies
		// with the diamond icon, recolors the text and switches to the premium frame.
		if (Balance.instance.cannons[_gunType].moneyType == MoneyType.Gold)
		{
			_moneyLabel.text = Balance.instance.cannons[_gunType].cost.ToString();
			_moneyIcon.spriteName = "Gui_coins_icon";
		}
		else
		{
			_cannonName.color = new Color32(69, 33, 9, 255);
			_damageLabel.color = new Color32(69, 33, 9, 255);
			_healthLabel.color = new Color32(69, 33, 9, 255);
			_moneyLabel.color = new Color32(69, 33, 9, 255);
			_timeLabel.color = new Color32(69, 33, 9, 255);
			_backgroundSprite.spriteName = "premium_frame";
			_moneyLabel.text = Balance.instance.cannons[_gunType].costRubies.ToString();
			_moneyIcon.spriteName = "Diamonds";
		}
		// Invoke finds the method by its name string, so renaming makePixelPerfect breaks this
		// call without a compile error. It runs after the new sprite name has been set.
		Invoke("makePixelPerfect", 0.005f);
	}

	private void makePixelPerfect()
	{
		_cannonIcon.MakePixelPerfect();
	}

	private void onClick()
	{
		// Clicks are ignored until PostSignMenuButtonB.isStarted is true.
		if (PostSignMenuButtonB.isStarted)
		{
			guiScreenShop.instance.selectCannon(_gunType, base.gameObject.transform.localPosition.y);
		}
	}
}
