/*
 * Purchase dialog for one cannon type. Awake finds its labels and sprites under
 * Camera/Anchor/Panel and scales the text labels with the base font settings. buildInfo must then
 * be called to fill them from the strings and balance tables and to store the gun type. onBuy and
 * onCancel both read that stored type and the tutorial state, and each ends by closing the popup
 * through PopupManager.
 */
using UnityEngine;

public class popupCannonBuy : popupBaseCannon
{
	UISprite _cannonIcon;
	UISprite _moneyIcon;
	UILabel _titleLabel;
	UILabel _descLabel;
	UILabel _healthLabel;
	UILabel _armorLabel;
	UILabel _damageLabel;
	UILabel _cooldownLabel;
	UILabel _costLabel;
	UILabel _buyButtonLabel;
	UILabel _cancelButtonLabel;

	GunTypes _gunType;

	void Awake () {
		// init must run first: it loads the font settings that makeRelativeSize multiplies and
		// adds with.
		init();

		_titleLabel = transform.FindChild("Camera/Anchor/Panel/titleLabel").GetComponent<UILabel>();
		makeRelativeSize(_titleLabel);
		_cannonIcon = transform.FindChild("Camera/Anchor/Panel/cannonIcon").GetComponent<UISprite>();
		_moneyIcon = transform.FindChild("Camera/Anchor/Panel/moneyIcon").GetComponent<UISprite>();
		_buyButtonLabel = transform.FindChild("Camera/Anchor/Panel/BuyButton/label").GetComponent<UILabel>();
		makeRelativeSize(_buyButtonLabel);
		_cancelButtonLabel = transform.FindChild("Camera/Anchor/Panel/CancelButton/label").GetComponent<UILabel>();
		makeRelativeSize(_cancelButtonLabel);
		_costLabel = transform.FindChild("Camera/Anchor/Panel/costLabel").GetComponent<UILabel>();
		_descLabel = transform.FindChild("Camera/Anchor/Panel/descLabel").GetComponent<UILabel>();
		_healthLabel = transform.FindChild("Camera/Anchor/Panel/healthValue").GetComponent<UILabel>();
		_armorLabel = transform.FindChild("Camera/Anchor/Panel/armorValue").GetComponent<UILabel>();
		_damageLabel = transform.FindChild("Camera/Anchor/Panel/damageValue").GetComponent<UILabel>();
		_cooldownLabel = transform.FindChild("Camera/Anchor/Panel/cooldownValue").GetComponent<UILabel>();
	}
	
	public override void buildInfo(GunTypes gunType) 
	{
		_buyButtonLabel.text = StringsManager.instance.getString("Buy");
		_cancelButtonLabel.text = StringsManager.instance.getString("Cancel");

		// onBuy takes no parameter, so it relies on buildInfo having stored this before the button
		// is pressed.
		_gunType = gunType;
		_titleLabel.text = StringsManager.instance.getItemInfo(_gunType.ToString()).title;
		_descLabel.text = StringsManager.instance.getItemInfo(_gunType.ToString()).desc;
		_cannonIcon.spriteName = _gunType.ToString();
		_cannonIcon.MakePixelPerfect();
		
		_healthLabel.text = Balance.instance.cannons[_gunType].health.ToString();
		_armorLabel.text = Balance.instance.cannons[_gunType].armor.ToString();
		_damageLabel.text = Balance.instance.cannons[_gunType].damage.ToString();
		_cooldownLabel.text = Balance.instance.cannons[_gunType].cooldown.ToString();
		
		// A gold cannon shows cost next to the icon set in the prefab. Any other money type
		// switches the icon to Diamonds and shows costRubies, so a cannon with costRubies 30 reads
		// 30.
		if( Balance.instance.cannons[_gunType].moneyType == MoneyType.Gold )
		{
			_costLabel.text = Balance.instance.cannons[_gunType].cost.ToString();
		} else {
			_moneyIcon.spriteName = "Diamonds";
			_costLabel.text = Balance.instance.cannons[_gunType].costRubies.ToString();
		}
	}

	void onBuy()
	{
		// The tutorial is switched off during the armory stage before affordability is checked, so
		// this happens whether or not the purchase goes through.
		if( !TutorialManager.instance.isCompleted &&
		    TutorialManager.instance.currentStage == TutorialStage.IN_ARMORY_STAGE )
		{
			TutorialManager.instance.setEnabled(false);
		}
	
		// Without enough of the matching currency, the bank popup opens instead. For example, 50
		// gold against a cost of 100 takes this branch, and nothing is granted or charged.
		if( Balance.instance.cannons[_gunType].moneyType == MoneyType.Gold &&
		    PlayerProfile.gold < Balance.instance.cannons[_gunType].cost )
		{
			PopupManager.instance.showPopup( MainMenu.I._bankPopup );
		}
		else if( Balance.instance.cannons[_gunType].moneyType == MoneyType.Rubies &&
		         PlayerProfile.rubies < Balance.instance.cannons[_gunType].costRubies )
		{
			PopupManager.instance.showPopup( MainMenu.I._bankPopup );
		}
		else
		{
			// The cannon is granted before the currency is taken. The cost is passed negated so
			// that adjustGold and adjustRubies subtract it.
			PlayerProfile.inventory.addCannon(_gunType);

			if( Balance.instance.cannons[_gunType].moneyType == MoneyType.Gold )
				PlayerProfile.adjustGold(-Balance.instance.cannons[_gunType].cost);
			else if( Balance.instance.cannons[_gunType].moneyType == MoneyType.Rubies )
				PlayerProfile.adjustRubies(-Balance.instance.cannons[_gunType].costRubies);

			SoundFactory.I.playMoneySound();
			
			if( !TutorialManager.instance.isCompleted &&
			   TutorialManager.instance.currentStage == TutorialStage.IN_ARMORY_STAGE )
			{
				TutorialManager.instance.setStage(TutorialStage.INVENTORY_STAGE);
			}
		}

		// Both branches reach this line, so the dialog also closes when the bank popup has just
		// been opened.
		PopupManager.instance.closePopup(gameObject);
	}

	void onCancel()
	{
		// Until the second tutorial chapter is done, cancelling puts the tutorial back at the
		// armory stage.
		if(!TutorialManager.instance.secondTutorialChapterCompleted)
		{
			TutorialManager.instance.setStage(TutorialStage.IN_ARMORY_STAGE);
		}
		
		PopupManager.instance.closePopup(gameObject);
	}
}
