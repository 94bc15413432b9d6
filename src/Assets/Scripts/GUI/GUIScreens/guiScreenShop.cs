/*
 * A Unity shop screen that sells and equips cannons and manowars, built from NGUI panels, grids,
 * labels and sprites found by fixed child paths. Awake caches those children, hides both scroll
 * panels and calls build, which fills the labels, may lock the screen for the tutorial, and opens
 * the cannons tab. Each tab rebuild destroys its grid rows and instantiates one template per item
 * from Balance. selectCannon and selectManowar record the selection, move a highlight sprite and
 * set up the Buy and Details buttons. onBuyEquip then charges PlayerProfile and calls Eqiup or
 * EquipManowar, which persist the choice and refresh the affected rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class guiScreenShop : guiScreenBase
{
	/// <summary>
	/// Prefabs cloned once per grid row; each clone must carry a cannonItem or manowarItem
	/// component, since the tab builders and refresh loops call GetComponent on it.
	/// </summary>
	public GameObject _cannonItemTemplate;
	public GameObject _manowarItemTemplate;

	/// <summary>
	/// Must match the tab on screen: onCannons and onManowars use it to ignore a click on the tab
	/// already shown, and onBuyEquip and onDetails branch on it.
	/// </summary>
	public bool _cannonsTab = true;

	/// <summary>
	/// Set only by selectCannon and selectManowar; until then they hold the enum's default value.
	/// </summary>
	private GunTypes _selectedCannon;
	private ManowarTypes _selectedManowar;

	/// <summary>
	/// Chooses which Balance cannon list activateCannonsTab shows; the category handlers change it
	/// and then rebuild.
	/// </summary>
	private CannonCategory _cannonCategory = CannonCategory.speed;

	private UIDraggablePanel _panelCannons;
	private UIGrid _gridCannons;

	/// <summary>
	/// Highlight sprite moved to the selected row's y; it is hidden on every tab rebuild until a
	/// row is selected again.
	/// </summary>
	private UISprite _activeCannon;

	private UIDraggablePanel _panelManowars;
	private UIGrid _gridManowars;
	
	private UISprite _activeManowar;

	private Transform _cannonsButton;
	private Transform _manowarsButton;

	/// <summary>
	/// Bound crosswise by path: _cannonsCategory2 holds the child named cannonsCategory3 and
	/// _cannonsCategory3 the one named cannonsCategory2. activateCannonsTab lights
	/// _cannonsCategory2 for mortira and _cannonsCategory3 for gaub.
	/// </summary>
	private Transform _cannonsCategory1;
	private Transform _cannonsCategory2;
	private Transform _cannonsCategory3;
	private Transform _cannonsCategories;

	private UILabel _backButtonLabel;
	private UILabel _manowarsButtonLabel;
	private UILabel _cannonsButtonLabel;
	private UILabel _buyButtonLabel;
	private UILabel _buyMoreButtonLabel;
	private UILabel _detailsButtonLabel;

	private UILabel _coinsLabel;
	private UILabel _rubieslabel;

	private UILabel _armorLabel;
	private UILabel _healthLabel;

	/// <summary>
	/// Static handle assigned in Awake; if several shop screens wake, the last one wins.
	/// </summary>
	public static guiScreenShop instance;
	
	public GunTypes selectedCannon
	{
		get { return _selectedCannon; }
	}

	public ManowarTypes selectedManowar
	{
		get { return _selectedManowar; }
	}

	/// <summary>
	/// All child lookups must finish before build, which writes to the labels, panels and category
	/// buttons cached here. The banner hidden at the end is shown again by onBack.
	/// </summary>
	void Awake()
	{
		instance = this;
		base.init();

		_activeCannon = transform.FindChild("Camera/AnchorRight/Panel/ScrollViewCannons/active").GetComponent<UISprite>();
		_activeManowar = transform.FindChild("Camera/AnchorRight/Panel/ScrollViewManowars/active").GetComponent<UISprite>();

		_cannonsButton = transform.FindChild("Camera/AnchorRight/Panel/CannonsButton");
		_manowarsButton = transform.FindChild("Camera/AnchorRight/Panel/ManowarsButton");

		_cannonsCategory1 = transform.FindChild("Camera/AnchorRight/Panel/CannonsCategories/cannonsCategory1");
		_cannonsCategory2 = transform.FindChild("Camera/AnchorRight/Panel/CannonsCategories/cannonsCategory3");
		_cannonsCategory3 = transform.FindChild("Camera/AnchorRight/Panel/CannonsCategories/cannonsCategory2");

		_cannonsCategories = transform.FindChild("Camera/AnchorRight/Panel/CannonsCategories");

		_armorLabel = transform.FindChild("Camera/AnchorLeft/Panel/armorLabel").GetComponent<UILabel>();
		_healthLabel = transform.FindChild("Camera/AnchorLeft/Panel/healthLabel").GetComponent<UILabel>();

		_buyButtonLabel = transform.FindChild("Camera/AnchorRight/Panel/BuyButton/label").GetComponent<UILabel>();
		makeRelativeSize(_buyButtonLabel);
		_detailsButtonLabel = transform.FindChild("Camera/AnchorRight/Panel/DetailsButton/label").GetComponent<UILabel>();
		makeRelativeSize(_detailsButtonLabel);

		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);
		_manowarsButtonLabel = transform.FindChild("Camera/AnchorRight/Panel/ManowarsButton/label").GetComponent<UILabel>();
		makeRelativeSize(_manowarsButtonLabel);
		_cannonsButtonLabel = transform.FindChild("Camera/AnchorRight/Panel/CannonsButton/label").GetComponent<UILabel>();
		makeRelativeSize(_cannonsButtonLabel);

		_coinsLabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/coinsLabel").GetComponent<UILabel>();
		_rubieslabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/rubiesLabel").GetComponent<UILabel>();

		_panelCannons = transform.FindChild("Camera/AnchorRight/Panel/ScrollViewCannons").GetComponent<UIDraggablePanel>();
		_gridCannons = transform.FindChild("Camera/AnchorRight/Panel/ScrollViewCannons/UIGrid").GetComponent<UIGrid>();

		// Turns off the panel and all its children; activateCannonsTab later re-enables only the
		// panel and its UIGrid, so the highlight stays hidden.
		_panelCannons.gameObject.SetActiveRecursively(false);

		_panelManowars = transform.FindChild("Camera/AnchorRight/Panel/ScrollViewManowars").GetComponent<UIDraggablePanel>();
		_gridManowars = transform.FindChild("Camera/AnchorRight/Panel/ScrollViewManowars/UIGrid").GetComponent<UIGrid>();

		_panelManowars.gameObject.SetActiveRecursively(false);

		build();

		ADManager.instance.hideBanner();
	}

	/// <summary>
	/// Refreshes both currency labels from PlayerProfile; called after any purchase or refund.
	/// </summary>
	public void updateMoney()
	{
		_coinsLabel.text = PlayerProfile.gold.ToString();
		_rubieslabel.text = PlayerProfile.rubies.ToString();
	}

	/// <summary>
	/// Shows stats of the manowar the player currently owns in the inventory, not the one selected
	/// in the list.
	/// </summary>
	public void updateManowarInfo()
	{
		ManowarTypes type = PlayerProfile.inventory.manowar;

		_armorLabel.text = Balance.instance.manowars[type].armor.ToString();
		_healthLabel.text = Balance.instance.manowars[type].health.ToString();
	}

	/// <summary>
	/// Fills the localized tab and back labels and the money counters. During the tutorial's second
	/// chapter it locks navigation, then opens the cannons tab.
	/// </summary>
	private void build()
	{
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_manowarsButtonLabel.text = StringsManager.instance.getString("Manowars");
		_cannonsButtonLabel.text = StringsManager.instance.getString("Cannons");

		_coinsLabel.text = PlayerProfile.gold.ToString();
		_rubieslabel.text = PlayerProfile.rubies.ToString();

		// Runs only between the first and second tutorial chapters. Back, Manowars and two
		// category buttons are disabled, leaving _cannonsCategory3, and dragging is frozen. Eqiup
		// undoes all of this when the chapter ends.
		if (TutorialManager.instance.firstTutorialChapterCompleted && TutorialManager.instance.secondTutorialChapterCompleted == false)
		{
			TutorialManager.instance.setStage(TutorialStage.ARMORY_CATEGORY_STAGE);
			
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton"), false, true);
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorRight/Panel/ManowarsButton"), false, true);
			
			GUIUtils.setButtonEnabled(_cannonsCategory1, false, false);
			GUIUtils.setButtonEnabled(_cannonsCategory2, false, false);
			
			blockScroll();
		}

		updateManowarInfo();

		activateCannonsTab();
	}

	/// <summary>
	/// UIDraggablePanel.scale multiplies the drag delta per axis, so a zero vector stops dragging
	/// in every direction.
	/// </summary>
	private void blockScroll()
	{
		_panelCannons.scale = new Vector3( 0,0,0);
	}

	/// <summary>
	/// Re-enables dragging on the vertical axis only.
	/// </summary>
	private void unblockScroll()
	{
		_panelCannons.scale = new Vector3(0, 1, 0);
	}

	/// <summary>
	/// Resets the item buttons, styles the cannons tab as active and the manowars tab as dimmed
	/// (label alpha 0.5), marks the current category, and rebuilds the cannon rows for that
	/// category.
	/// </summary>
	private void activateCannonsTab()
	{
		hideItemButtons();

		_panelManowars.gameObject.SetActiveRecursively(false);

		_panelCannons.gameObject.active = true;
		_panelCannons.transform.FindChild("UIGrid").gameObject.active = true;
		_activeCannon.gameObject.active = false;

		_manowarsButton.FindChild("Background").gameObject.active = false;
		_manowarsButtonLabel.alpha = 0.5f;
		_cannonsCategories.gameObject.active = true;
		_cannonsCategories.FindChild("background").gameObject.active = true;
		_cannonsButton.FindChild("Background").gameObject.active = true;
		_cannonsButtonLabel.alpha = 1.0f;

		_cannonsCategory1.gameObject.active = true;
		// Only the background of the button matching _cannonCategory stays visible, which marks
		// the active category.
		_cannonsCategory1.FindChild("Background").gameObject.active = (_cannonCategory == CannonCategory.speed);
		_cannonsCategory2.FindChild("Background").gameObject.active = (_cannonCategory == CannonCategory.mortira);
		_cannonsCategory2.gameObject.active = true;
		_cannonsCategory3.FindChild("Background").gameObject.active = (_cannonCategory == CannonCategory.gaub);
		_cannonsCategory3.gameObject.active = true;

		// Destroy takes effect at the end of the frame, so the old rows would still be counted.
		// DetachChildren removes them from the grid at once, so Reposition and later childCount
		// loops see only the new rows.
		if (_gridCannons.transform.childCount > 0)
			for (int i = 0; i < _gridCannons.transform.childCount; i++)
				Destroy(_gridCannons.transform.GetChild(i).gameObject);
		
		_gridCannons.transform.DetachChildren();

		// Refers directly to Balance's list; if the category matches no branch, the list stays
		// empty and the grid is left empty.
		List<GunTypes> shopList = new List<GunTypes>();

		if (_cannonCategory == CannonCategory.speed)
			shopList = Balance.instance.shop_list_cannons_speed;
		else if (_cannonCategory == CannonCategory.mortira)
			shopList = Balance.instance.shop_list_cannons_mortira;
		else if (_cannonCategory == CannonCategory.gaub)
			shopList = Balance.instance.shop_list_cannons_gaub;

		_gridCannons.Reposition();

		foreach (GunTypes gunType in shopList)
		{
			// Each row is renamed, filled by buildInfo for its gun type, and parented at the local
			// origin with unit scale; the Reposition below then lays the rows out and
			// ResetPosition scrolls the panel back to its start.
			GameObject item = (GameObject)Instantiate(_cannonItemTemplate);
			item.name = "item";
			item.GetComponent<cannonItem>().buildInfo(gunType);
			item.transform.parent = _gridCannons.gameObject.transform;
			item.transform.localPosition = new Vector3(0, 0, 0);
			item.transform.localScale = Vector3.one;
		}

		_gridCannons.Reposition();
		_panelCannons.ResetPosition();

	}

	/// <summary>
	/// Mirrors activateCannonsTab: it hides the cannon panel and the category buttons, then builds
	/// one row per key of Balance.instance.manowars, in that collection's enumeration order.
	/// </summary>
	private void activateManowarsTab()
	{
		hideItemButtons();

		_panelCannons.gameObject.SetActiveRecursively(false);
		_panelManowars.gameObject.active = true;
		_panelManowars.transform.FindChild("UIGrid").gameObject.active = true;
		_activeManowar.gameObject.active = false;

		_cannonsButton.FindChild("Background").gameObject.active = false;
		_cannonsButtonLabel.alpha = 0.5f;
		_cannonsCategories.gameObject.SetActiveRecursively(false);
		_manowarsButton.FindChild("Background").gameObject.active = true;
		_manowarsButtonLabel.alpha = 1.0f;

		if (_gridManowars.transform.childCount > 0)
			for (int i = 0; i < _gridManowars.transform.childCount; i++)
				Destroy(_gridManowars.transform.GetChild(i).gameObject);
		
		_gridManowars.transform.DetachChildren();

		foreach (ManowarTypes manowarType in Balance.instance.manowars.Keys)
		{
			GameObject item = (GameObject)Instantiate(_manowarItemTemplate);
			item.name = "item";
			item.GetComponent<manowarItem>().buildInfo(manowarType);
			item.transform.parent = _gridManowars.gameObject.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
		}

		_gridManowars.Reposition();
		_panelManowars.ResetPosition();
	}

	/// <summary>
	/// Ignored if the cannons tab is already shown or before PostSignMenuButtonB.isStarted; the
	/// flag flips only after the rebuild.
	/// </summary>
	private void onCannons()
	{
		if (_cannonsTab || !PostSignMenuButtonB.isStarted)
			return;
		
		activateCannonsTab();

		_cannonsTab = true;
	}

	private void onManowars()
	{
		if (!_cannonsTab || !PostSignMenuButtonB.isStarted)
			return;

		activateManowarsTab();

		_cannonsTab = false;
	}

	/// <summary>
	/// Disables Buy and Details and swaps in their disabled sprites. The Buy label still gets the
	/// localized text, "Buy" by default. Used whenever a tab is rebuilt and nothing is selected.
	/// </summary>
	private void hideItemButtons(string text = "Buy")
	{
		GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorRight/Panel/BuyButton"), false, false);
		transform.FindChild("Camera/AnchorRight/Panel/BuyButton/Background").GetComponent<UISprite>().spriteName = "buy_button_disabled";
		GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorRight/Panel/DetailsButton"), false, false);
		transform.FindChild("Camera/AnchorRight/Panel/DetailsButton/Background").GetComponent<UISprite>().spriteName = "details_button_disabled";

		_buyButtonLabel.text = StringsManager.instance.getString(text);
	}

	/// <summary>
	/// Details is always enabled once an item is selected; only Buy depends on enable.
	/// </summary>
	private void showItemButtons(bool enable, string text = "Buy")
	{
		GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorRight/Panel/BuyButton"), enable, false);

		if (enable)
			transform.FindChild("Camera/AnchorRight/Panel/BuyButton/Background").GetComponent<UISprite>().spriteName = "buy_button";
		else
			transform.FindChild("Camera/AnchorRight/Panel/BuyButton/Background").GetComponent<UISprite>().spriteName = "buy_button_disabled";

		GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorRight/Panel/DetailsButton"), true, false);
		transform.FindChild("Camera/AnchorRight/Panel/DetailsButton/Background").GetComponent<UISprite>().spriteName = "details_button";

		_buyButtonLabel.text = StringsManager.instance.getString(text);
	}

	/// <summary>
	/// Cannons: an owned cannon is only equipped, at no charge. An unowned one opens the bank popup
	/// if the balance of its currency is too low. Otherwise it is added, equipped and paid for.
	/// Example: cost 500 gold with 300 held opens the bank; with 800 held it is bought and gold
	/// drops to 300.
	/// </summary>
	private void onBuyEquip()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		if (_cannonsTab) //Cannon tab is active
		{
			if (PlayerProfile.inventory.cannons.Contains(_selectedCannon)) //the cannon is owned - Can switch
			{
				Eqiup(_selectedCannon);
			}
			else if (Balance.instance.cannons[_selectedCannon].moneyType == MoneyType.Gold && (PlayerProfile.gold < Balance.instance.cannons[_selectedCannon].cost))
			{
				PopupManager.instance.showPopup(MainMenu.I._bankPopup); 
			}
			else if (Balance.instance.cannons[_selectedCannon].moneyType == MoneyType.Rubies && (PlayerProfile.rubies < Balance.instance.cannons[_selectedCannon].costRubies))
			{
				PopupManager.instance.showPopup(MainMenu.I._bankPopup);
			}
			else	//the cannon is not owned - Can buy
			{
				AnalyticsManager.instance.buyItemEvent(_selectedCannon.ToString());
				PlayerProfile.inventory.addCannon(_selectedCannon);

				Eqiup(_selectedCannon);

				if (Balance.instance.cannons[_selectedCannon].moneyType == MoneyType.Gold)
					PlayerProfile.adjustGold(-Balance.instance.cannons[_selectedCannon].cost);
				else if (Balance.instance.cannons[_selectedCannon].moneyType == MoneyType.Rubies)
					PlayerProfile.adjustRubies(-Balance.instance.cannons[_selectedCannon].costRubies);

				SoundFactory.I.playMoneySound();
				updateMoney();

				if (TutorialManager.instance.secondTutorialChapterCompleted == false && TutorialManager.instance.currentStage == TutorialStage.IN_ARMORY_STAGE2)
					TutorialManager.instance.setStage(TutorialStage.DRAGNDROP_STAGE);
			}

			// Rebuilds the selected cannon's row so it shows its new owned state; only the first
			// matching row is refreshed.
			for (int i = 0; i < _gridCannons.transform.childCount; i++)
			{
				cannonItem c = _gridCannons.transform.GetChild(i).gameObject.GetComponent<cannonItem>();

				if (c.type == _selectedCannon)
				{
					c.buildInfo(_selectedCannon);
					break;
				}
			}
		}
		else
		{
			// Manowars have no ownership check; the full price of the selected type is compared
			// with the balance before EquipManowar refunds the current one.
			if ((Balance.instance.manowars[_selectedManowar].moneyType == MoneyType.Gold && PlayerProfile.gold < Balance.instance.manowars[_selectedManowar].cost))
			{
				PopupManager.instance.showPopup(MainMenu.I._bankPopup); 
				return;
			}
			
			if ((Balance.instance.manowars[_selectedManowar].moneyType == MoneyType.Rubies && PlayerProfile.rubies < Balance.instance.manowars[_selectedManowar].costRubies))
			{
				PopupManager.instance.showPopup(MainMenu.I._bankPopup); 
				return;
			}

			EquipManowar(_selectedManowar);
		}
	}

	/// <summary>
	/// Sets the achievement flag for manowar21, updates the inventory and then refunds the price of
	/// the type reported by manowar_slots_script2, read after that update. It then charges the new
	/// type in its own currency. Example: old worth 1000 gold, new costs 40 rubies, so gold rises
	/// by 1000 and rubies fall by 40.
	/// </summary>
	public void EquipManowar(ManowarTypes manowarType)
	{
		if (manowarType == ManowarTypes.manowar21) 	
			AchievmentsManager.instance.manowarTarantul = true;
		
		AnalyticsManager.instance.buyItemEvent(manowarType.ToString());
		PlayerProfile.inventory.updateManowar(manowarType);

		//we give back some money for exchange a manowar
		if (Balance.instance.manowars[MainMenu.I.manowar_slots_script2.type].moneyType == MoneyType.Gold)
			PlayerProfile.adjustGold(Balance.instance.manowars[MainMenu.I.manowar_slots_script2.type].cost);
		else if (Balance.instance.manowars[MainMenu.I.manowar_slots_script2.type].moneyType == MoneyType.Rubies)
			PlayerProfile.adjustRubies(Balance.instance.manowars[MainMenu.I.manowar_slots_script2.type].costRubies);

		if (Balance.instance.manowars[manowarType].moneyType == MoneyType.Gold)
			PlayerProfile.adjustGold(-Balance.instance.manowars[manowarType].cost);
		else if (Balance.instance.manowars[manowarType].moneyType == MoneyType.Rubies)
			PlayerProfile.adjustRubies(-Balance.instance.manowars[manowarType].costRubies);

		SoundFactory.I.playMoneySound();

		updateManowarInfo();
		updateMoney();

		ResourceManager.I.PlaceManowarInMenu(false);
		ResourceManager.I.PlaceManowarInInventory(false , false);

		// The selected manowar is now the equipped one, so Buy is disabled.
		showItemButtons(false);

		// Rebuilds the row that was marked EQUIPPED so it loses that mark, then rebuilds the new
		// manowar's row so it gains it.
		for (int i = 0; i < _gridManowars.transform.childCount; i++)
		{
			manowarItem m = _gridManowars.transform.GetChild(i).gameObject.GetComponent<manowarItem>();

			if (m.state == ItemState.EQUIPPED)
			{
				m.buildInfo(m.type);
				break;
			}
		}

		for (int i = 0; i < _gridManowars.transform.childCount; i++)
		{
			manowarItem m = _gridManowars.transform.GetChild(i).gameObject.GetComponent<manowarItem>();
			
			if (m.type == manowarType)
			{
				m.buildInfo(manowarType);
				break;
			}
		}
	}

	/// <summary>
	/// Maps the cannon's gunType to a slot: speed to 0, gaub to 1, mortira to 2. It writes that
	/// slot on both slot scripts and in PersistentData, then rebuilds every grid row of the same
	/// type so the previously equipped cannon loses its mark. The grid only holds the current
	/// category's rows.
	/// </summary>
	public void Eqiup(GunTypes currentCannon)
	{
		SoundFactory.I.playInstallSound();

		if (Balance.instance.cannons[currentCannon].gunType == (int)CannonCategory.speed)
		{
			MainMenu.I.manowar_slots_script2.setCannonTypeForSlot(currentCannon, 0);
			MainMenu.I.manowar_slots_script.setCannonTypeForSlot(currentCannon, 0);
			PersistentData.SetCannonTypeForSlot(currentCannon, 0);
			
			for (int i = 0; i < _gridCannons.transform.childCount; i++)
			{
				cannonItem c = _gridCannons.transform.GetChild(i).gameObject.GetComponent<cannonItem>();
				
				if (Balance.instance.cannons[c.type].gunType == (int)CannonCategory.speed)
					c.buildInfo(c.type);
			}
		}
		else if (Balance.instance.cannons[currentCannon].gunType == (int)CannonCategory.gaub)
		{
			MainMenu.I.manowar_slots_script2.setCannonTypeForSlot(currentCannon, 1);
			MainMenu.I.manowar_slots_script.setCannonTypeForSlot(currentCannon, 1);
			PersistentData.SetCannonTypeForSlot(currentCannon, 1);
			
			for (int i = 0; i < _gridCannons.transform.childCount; i++)
			{
				cannonItem c = _gridCannons.transform.GetChild(i).gameObject.GetComponent<cannonItem>();
				
				if (Balance.instance.cannons[c.type].gunType == (int)CannonCategory.gaub)
					c.buildInfo(c.type);
			}
		}
		else if (Balance.instance.cannons[currentCannon].gunType == (int)CannonCategory.mortira)
		{
			MainMenu.I.manowar_slots_script2.setCannonTypeForSlot(currentCannon, 2);
			MainMenu.I.manowar_slots_script.setCannonTypeForSlot(currentCannon, 2);
			PersistentData.SetCannonTypeForSlot(currentCannon, 2);
			
			for (int i = 0; i < _gridCannons.transform.childCount; i++)
			{
				cannonItem c = _gridCannons.transform.GetChild(i).gameObject.GetComponent<cannonItem>();
				
				if (Balance.instance.cannons[c.type].gunType == (int)CannonCategory.mortira)
					c.buildInfo(c.type);
			}
		}

		Debug.Log (!TutorialManager.instance.secondTutorialChapterCompleted);
		Debug.Log (TutorialManager.instance.currentStage);

		// Ends the second tutorial chapter: it unlocks what build locked, shows the plus button,
		// and plays the win popup and sound. It then rebuilds the cannons tab, which clears the
		// highlight, and returns early so the final showItemButtons call does not re-enable the
		// Details button.
		if (TutorialManager.instance.secondTutorialChapterCompleted == false && (TutorialManager.instance.currentStage == TutorialStage.IN_ARMORY_STAGE2 || TutorialManager.instance.currentStage == TutorialStage.DRAGNDROP_STAGE))
		{
			TutorialManager.instance.setStage(TutorialStage.FINISH_STAGE);
			TutorialManager.instance.setEnabled(false);
			TutorialManager.instance.secondTutorialChapterCompleted = true;

			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton"), true, true);
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorRight/Panel/ManowarsButton"), true, true);
			transform.FindChild("Camera/AnchorBottomLeft/Panel/PlusButton").gameObject.SetActive(true);
			
			GUIUtils.setButtonEnabled(_cannonsCategory1, true, false);
			GUIUtils.setButtonEnabled(_cannonsCategory2, true, false);
			GUIUtils.setButtonEnabled(_cannonsCategory3, true, false);

			SoundFactory.I.playWinSound();
			PopupManager.instance.showPopup(MainMenu.I._tutorialComplete);

			TutorialManager.instance.secondTutorialChapterCompleted = true;
			TutorialManager.instance.enabledNow = false;

			unblockScroll();
			activateCannonsTab();
			hideItemButtons("Equip");
			return;
		}

		// The cannon just equipped can't be bought or equipped again, so Buy is disabled and
		// labelled "Equip".
		showItemButtons(false, "Equip");

	}

	/// <summary>
	/// Opens the info popup for the selection on the active tab.
	/// </summary>
	private void onDetails()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		if (_cannonsTab)
			PopupManager.instance.showCannonPopup(MainMenu.I._cannonInfo, _selectedCannon);
		else
			PopupManager.instance.showManowarPopup(MainMenu.I._manowarInfo, _selectedManowar);
	}

	/// <summary>
	/// Works only on the cannons tab; on the manowars tab it does nothing.
	/// </summary>
	private void onInfo()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		if (_cannonsTab)
			PopupManager.instance.showCannonPopup(MainMenu.I._cannonInfo, selectedCannon);
	}

	/// <summary>
	/// Shows the banner again and leaves the shop. It goes to the previous screen if one is
	/// recorded, else to the full map when a new location is pending, else to the detail map.
	/// </summary>
	private void onBack()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;
		
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);

		if (GUIScreensManager.instance.previousScreen != ScreenType.Unknown)
		{
			GUIScreensManager.instance.showPreviousScreen();
		}
		else if (GameplayManager.showNewLocation == true)
		{
			GUIScreensManager.instance.showScreen(ScreenType.FullMap);
		}
		else
		{
			// Picks the chapter from the highest of progress entries 20, 15, 10 and 5 that is
			// available. Example: entry 10 available but 15 not gives chapter 2. The array must
			// hold at least 21 entries.
			LevelResult[] levels = PlayerProfile.getPlayerProgress().progress;
			
			if (levels[20].isAvailable)
				CompanyManager.currentChapter = 4;
			else if (levels[15].isAvailable)
				CompanyManager.currentChapter = 3;
			else if (levels[10].isAvailable)
				CompanyManager.currentChapter = 2;
			else if (levels[5].isAvailable)
				CompanyManager.currentChapter = 1;
			else
				CompanyManager.currentChapter = 0;
			
			GUIScreensManager.instance.showScreen(ScreenType.DetailMap);
		}
	}

	/// <summary>
	/// Ignored if gaub is already active. Only this category advances the tutorial from
	/// ARMORY_CATEGORY_STAGE to IN_ARMORY_STAGE. The rebuild hides the highlight and buttons, but
	/// _selectedCannon keeps its old value.
	/// </summary>
	private void onSelectGaub()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		if (_cannonCategory == CannonCategory.gaub)
			return;

		if (TutorialManager.instance.secondTutorialChapterCompleted == false && TutorialManager.instance.currentStage == TutorialStage.ARMORY_CATEGORY_STAGE)
			TutorialManager.instance.setStage(TutorialStage.IN_ARMORY_STAGE);

		_cannonCategory = CannonCategory.gaub;
		activateCannonsTab();
	}

	/// <summary>
	/// Same switch as onSelectGaub, for mortira and without the tutorial step.
	/// </summary>
	private void onSelectMortira()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		if (_cannonCategory == CannonCategory.mortira)
			return;

		_cannonCategory = CannonCategory.mortira;
		activateCannonsTab();
	}

	/// <summary>
	/// Same switch again, for the speed category.
	/// </summary>
	private void onSelectSpeed()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		if (_cannonCategory == CannonCategory.speed)
			return;

		_cannonCategory = CannonCategory.speed;
		activateCannonsTab();
	}

	/// <summary>
	/// Logs the button press to analytics before opening the bank popup.
	/// </summary>
	private void onBank()
	{
		if (!PostSignMenuButtonB.isStarted)
			return;

		AnalyticsManager.instance.buttonPressedEvent("Shop. By more");
		PopupManager.instance.showPopup(MainMenu.I._bankPopup);
	}

	/// <summary>
	/// Stores the selection and moves the highlight to y, the row's local height; it advances the
	/// tutorial from IN_ARMORY_STAGE to IN_ARMORY_STAGE2. A cannon in any of the three slots gets a
	/// disabled "Equip" button, an owned one an enabled "Equip", and any other an enabled "Buy".
	/// </summary>
	public void selectCannon(GunTypes gunType, float y)
	{
		if (TutorialManager.instance.secondTutorialChapterCompleted == false && TutorialManager.instance.currentStage == TutorialStage.IN_ARMORY_STAGE)
			TutorialManager.instance.setStage(TutorialStage.IN_ARMORY_STAGE2);

		_selectedCannon = gunType;

		_activeCannon.transform.localPosition = new Vector3(_activeCannon.transform.localPosition.x,
		                                                    y,
		                                                    _activeCannon.transform.localPosition.z);

		_activeCannon.gameObject.active = true;

		if (PersistentData.GetCannonTypeForSlot1() == _selectedCannon || PersistentData.GetCannonTypeForSlot2() == _selectedCannon || PersistentData.GetCannonTypeForSlot3() == _selectedCannon)
			showItemButtons(false, "Equip"); 
		else if (PlayerProfile.inventory.cannons.Contains(_selectedCannon))
			showItemButtons(true, "Equip");
		else
			showItemButtons(true); 
	}

	/// <summary>
	/// Moves the highlight to y and enables Buy, then disables it again if the selection equals the
	/// manowar stored in PersistentData.
	/// </summary>
	public void selectManowar(ManowarTypes manowarType, float y)
	{
		showItemButtons(true);
		
		_selectedManowar = manowarType;

		_activeManowar.transform.localPosition = new Vector3(_activeManowar.transform.localPosition.x,
		                                                     y,
		                                                     _activeManowar.transform.localPosition.z);

		_activeManowar.gameObject.active = true;

		if (PersistentData.GetManowarName() == _selectedManowar)
			showItemButtons(false);
		else
			showItemButtons(true);
	}
}
