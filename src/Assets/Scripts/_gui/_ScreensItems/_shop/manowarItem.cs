/*
 * Fills one ship entry in the shop list. Awake caches the child sprites and labels by name.
 * buildInfo shows the ship's icon, title, armor, health and price from Balance, and marks the
 * entry equipped when it is the saved ship. A click passes the ship type and the item's local y
 * position to the shop screen.
 */
using UnityEngine;

public class manowarItem : storeItemBase
{
	private UISprite _manowarIcon;

	private UISprite _moneyIcon;

	private UISprite _backgroundSprite;

	private UISprite _equipIcon;

	private UILabel _manowarName;

	private UILabel _armorLabel;

	private UILabel _healthLabel;

	private UILabel _moneyLabel;

	private ManowarTypes _manowarType;

	public ManowarTypes type
	{
		get
		{
			return _manowarType;
		}
	}

	private void Awake()
	{
		base.init();
		_manowarIcon = base.transform.FindChild("manowarIcon").GetComponent<UISprite>();
		_moneyIcon = base.transform.FindChild("moneyIcon").GetComponent<UISprite>();
		_backgroundSprite = base.transform.FindChild("background").GetComponent<UISprite>();
		_equipIcon = base.transform.FindChild("equipIcon").GetComponent<UISprite>();
		_manowarName = base.transform.FindChild("manowarName").GetComponent<UILabel>();
		makeRelativeSize(_manowarName);
		_armorLabel = base.transform.FindChild("armorLabel").GetComponent<UILabel>();
		_healthLabel = base.transform.FindChild("healthlabel").GetComponent<UILabel>();
		_moneyLabel = base.transform.FindChild("moneyLabel").GetComponent<UILabel>();
	}

	private void makePixelPerfect()
	{
		_manowarIcon.MakePixelPerfect();
	}

	public void buildInfo(ManowarTypes manowarType)
	{
		_manowarType = manowarType;
		_manowarIcon.spriteName = _manowarType.ToString();
		// Invoke calls makePixelPerfect by name after spriteName has been set.
		Invoke("makePixelPerfect", 0.01f);
		_manowarName.text = StringsManager.instance.getItemInfo(_manowarType.ToString()).title;
		_armorLabel.text = Balance.instance.manowars[_manowarType].armor.ToString();
		_healthLabel.text = Balance.instance.manowars[_manowarType].health.ToString();
		// Only the ship stored in PersistentData counts as equipped. There is no owned state here,
		// so every other ship is NORMAL.
		if (PersistentData.GetManowarName() == _manowarType)
		{
			state = ItemState.EQUIPPED;
			_equipIcon.gameObject.active = true;
		}
		else
		{
			state = ItemState.NORMAL;
			_equipIcon.gameObject.active = false;
		}
		// Non-gold ships show costRubies with the diamond icon, recolor the text and use the
		// premium frame.
		if (Balance.instance.manowars[_manowarType].moneyType == MoneyType.Gold)
		{
			_moneyLabel.text = Balance.instance.manowars[_manowarType].cost.ToString();
			_moneyIcon.spriteName = "Gui_coins_icon";
		}
		else
		{
			_manowarName.color = new Color32(69, 33, 9, 255);
			_armorLabel.color = new Color32(69, 33, 9, 255);
			_healthLabel.color = new Color32(69, 33, 9, 255);
			_moneyLabel.color = new Color32(69, 33, 9, 255);
			_backgroundSprite.spriteName = "premium_frame";
			_moneyLabel.text = Balance.instance.manowars[_manowarType].costRubies.ToString();
			_moneyIcon.spriteName = "Diamonds";
		}
	}

	private void onClick()
	{
		// Ignored until PostSignMenuButtonB.isStarted is true. There are no tutorial restrictions
		// on ship entries.
		if (PostSignMenuButtonB.isStarted)
		{
			guiScreenShop.instance.selectManowar(_manowarType, base.gameObject.transform.localPosition.y);
		}
	}
}
