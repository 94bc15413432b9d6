/*
 * Bank popup listing five coin packs and five ruby packs. Awake stores the component in the static
 * instance field, caches every label by a fixed child path, scales the pack titles, hides the
 * block button, and calls build. build fills the titles from StringsManager, the pack amounts from
 * PurchaseManager and the current gold and ruby totals from PlayerProfile. Each buy handler starts
 * a purchase by product key unless purchasesBlocked is set; blockPurchases sets that flag and
 * clears it two seconds later.
 */
using UnityEngine;

public class popupBank : popupBase
{
	UILabel _backButtonLabel;
	UILabel _freeButtonLabel;
	UILabel _coinsLabel;
	UILabel _rubieslabel;
	UILabel _coinsLabel1;
	UILabel _coinsLabel2;
	UILabel _coinsLabel3;
	UILabel _coinsLabel4;
	UILabel _coinsLabel5;
	UILabel _coinsLabelValue1;
	UILabel _coinsLabelValue2;
	UILabel _coinsLabelValue3;
	UILabel _coinsLabelValue4;
	UILabel _coinsLabelValue5;
	UILabel _rubiesLabel1;
	UILabel _rubiesLabel2;
	UILabel _rubiesLabel3;
	UILabel _rubiesLabel4;
	UILabel _rubiesLabel5;
	UILabel _rubiesLabelValue1;
	UILabel _rubiesLabelValue2;
	UILabel _rubiesLabelValue3;
	UILabel _rubiesLabelValue4;
	UILabel _rubiesLabelValue5;
	Transform _blockButton;

	/// <summary>
	/// Each Awake overwrites this, so it refers to the most recently awakened bank popup.
	/// </summary>
	public static popupBank instance;

	/// <summary>
	/// All ten buy handlers check this flag. blockPurchases sets it and unblockPurchase clears it.
	/// </summary>
	public bool purchasesBlocked = false;
	
	void Awake () {
		init();

		instance = this;

		_blockButton = transform.FindChild("Camera/Anchor/Panel/BlockButton");
		// Starts hidden, and unblockPurchase hides it again when purchases reopen.
		_blockButton.gameObject.active = false;

		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);

		_freeButtonLabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/FreeButton/label").GetComponent<UILabel>();
		makeRelativeSize(_freeButtonLabel);

		// These two show the player's gold and ruby totals, and they change only when build runs.
		_coinsLabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/coinsLabel").GetComponent<UILabel>();
		_rubieslabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/rubiesLabel").GetComponent<UILabel>();
		
		// Pack titles go through makeRelativeSize, but the value labels beside them keep their
		// prefab size.
		_coinsLabel1 = transform.FindChild("Camera/Anchor/Panel/coinsLabel1").GetComponent<UILabel>();
		makeRelativeSize(_coinsLabel1);
		_coinsLabel2 = transform.FindChild("Camera/Anchor/Panel/coinsLabel2").GetComponent<UILabel>();
		makeRelativeSize(_coinsLabel2);
		_coinsLabel3 = transform.FindChild("Camera/Anchor/Panel/coinsLabel3").GetComponent<UILabel>();
		makeRelativeSize(_coinsLabel3);
		_coinsLabel4 = transform.FindChild("Camera/Anchor/Panel/coinsLabel4").GetComponent<UILabel>();
		makeRelativeSize(_coinsLabel4);
		_coinsLabel5 = transform.FindChild("Camera/Anchor/Panel/coinsLabel5").GetComponent<UILabel>();
		makeRelativeSize(_coinsLabel5);
		
		_coinsLabelValue1 = transform.FindChild("Camera/Anchor/Panel/coinsLabelValue1").GetComponent<UILabel>();
		_coinsLabelValue2 = transform.FindChild("Camera/Anchor/Panel/coinsLabelValue2").GetComponent<UILabel>();
		_coinsLabelValue3 = transform.FindChild("Camera/Anchor/Panel/coinsLabelValue3").GetComponent<UILabel>();
		_coinsLabelValue4 = transform.FindChild("Camera/Anchor/Panel/coinsLabelValue4").GetComponent<UILabel>();
		_coinsLabelValue5 = transform.FindChild("Camera/Anchor/Panel/coinsLabelValue5").GetComponent<UILabel>();

		_rubiesLabel1 = transform.FindChild("Camera/Anchor/Panel/rubiesLabel1").GetComponent<UILabel>();
		makeRelativeSize(_rubiesLabel1);
		_rubiesLabel2 = transform.FindChild("Camera/Anchor/Panel/rubiesLabel2").GetComponent<UILabel>();
		makeRelativeSize(_rubiesLabel2);
		_rubiesLabel3 = transform.FindChild("Camera/Anchor/Panel/rubiesLabel3").GetComponent<UILabel>();
		makeRelativeSize(_rubiesLabel3);
		_rubiesLabel4 = transform.FindChild("Camera/Anchor/Panel/rubiesLabel4").GetComponent<UILabel>();
		makeRelativeSize(_rubiesLabel4);
		_rubiesLabel5 = transform.FindChild("Camera/Anchor/Panel/rubiesLabel5").GetComponent<UILabel>();
		makeRelativeSize(_rubiesLabel5);
		
		_rubiesLabelValue1 = transform.FindChild("Camera/Anchor/Panel/rubiesLabelValue1").GetComponent<UILabel>();
		_rubiesLabelValue2 = transform.FindChild("Camera/Anchor/Panel/rubiesLabelValue2").GetComponent<UILabel>();
		_rubiesLabelValue3 = transform.FindChild("Camera/Anchor/Panel/rubiesLabelValue3").GetComponent<UILabel>();
		_rubiesLabelValue4 = transform.FindChild("Camera/Anchor/Panel/rubiesLabelValue4").GetComponent<UILabel>();
		_rubiesLabelValue5 = transform.FindChild("Camera/Anchor/Panel/rubiesLabelValue5").GetComponent<UILabel>();
		
		// Runs last because it writes into every label found above.
		build();
	}

	/// <summary>
	/// Public so it can be called again to refresh the popup. The totals are copied from
	/// PlayerProfile here and nowhere else in this class.
	/// </summary>
	public void build()
	{
		_freeButtonLabel.text = StringsManager.instance.getString("Free");
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		
		_coinsLabel1.text = StringsManager.instance.getString("CoinsPurchaseTitle1");
		_coinsLabel2.text = StringsManager.instance.getString("CoinsPurchaseTitle2");
		_coinsLabel3.text = StringsManager.instance.getString("CoinsPurchaseTitle3");
		_coinsLabel4.text = StringsManager.instance.getString("CoinsPurchaseTitle4");
		_coinsLabel5.text = StringsManager.instance.getString("CoinsPurchaseTitle5");
		
		// Each pack number must line up across its parts: title N, value N and handler onBuyCoinsN
		// all use purchaseCoinsN, and the ruby rows follow the same pattern.
		_coinsLabelValue1.text = PurchaseManager.instance.getValueForPurchase("purchaseCoins1").ToString();
		_coinsLabelValue2.text = PurchaseManager.instance.getValueForPurchase("purchaseCoins2").ToString();
		_coinsLabelValue3.text = PurchaseManager.instance.getValueForPurchase("purchaseCoins3").ToString();
		_coinsLabelValue4.text = PurchaseManager.instance.getValueForPurchase("purchaseCoins4").ToString();
		_coinsLabelValue5.text = PurchaseManager.instance.getValueForPurchase("purchaseCoins5").ToString();
		
		_rubiesLabel1.text = StringsManager.instance.getString("RubiesPurchaseTitle1");
		_rubiesLabel2.text = StringsManager.instance.getString("RubiesPurchaseTitle2");
		_rubiesLabel3.text = StringsManager.instance.getString("RubiesPurchaseTitle3");
		_rubiesLabel4.text = StringsManager.instance.getString("RubiesPurchaseTitle4");
		_rubiesLabel5.text = StringsManager.instance.getString("RubiesPurchaseTitle5");
		
		_rubiesLabelValue1.text = PurchaseManager.instance.getValueForPurchase("purchaseRubies1").ToString();
		_rubiesLabelValue2.text = PurchaseManager.instance.getValueForPurchase("purchaseRubies2").ToString();
		_rubiesLabelValue3.text = PurchaseManager.instance.getValueForPurchase("purchaseRubies3").ToString();
		_rubiesLabelValue4.text = PurchaseManager.instance.getValueForPurchase("purchaseRubies4").ToString();
		_rubiesLabelValue5.text = PurchaseManager.instance.getValueForPurchase("purchaseRubies5").ToString();
		
		_coinsLabel.text = PlayerProfile.gold.ToString();
		_rubieslabel.text = PlayerProfile.rubies.ToString();
	}
	
	/// <summary>
	/// Debounces the buy buttons. A call at time t makes every buy handler do nothing until t plus
	/// 2 seconds. Invoke finds unblockPurchase by its string name, so renaming that method would
	/// leave purchases blocked.
	/// </summary>
	public void blockPurchases()
	{
		purchasesBlocked = true;
		Invoke("unblockPurchase", 2f);
	}
	
	/// <summary>
	/// Clears the flag and hides the block button. Calling it when nothing is blocked changes
	/// nothing further.
	/// </summary>
	public void unblockPurchase()
	{
		_blockButton.gameObject.active= false;
		purchasesBlocked = false;
	}

	void onFree()
	{
		// The editor is treated the same as having no network, so the offerwall is requested only
		// on a device that reports reachability.
		if( Application.internetReachability == NetworkReachability.NotReachable || Application.isEditor ) {
			PopupManager.instance.showPopup(PopupManager.instance._networkPopup);
		}
		else {
			BANGTapjoyManager.instance.ShowOfferwall();	
		}
	}

	void onBack()
	{
		PopupManager.instance.closePopup(gameObject);
	}

	/// <summary>
	/// All ten handlers have the same shape: only the product key differs, and while purchases are
	/// blocked a press does nothing.
	/// </summary>
	void onBuyCoins1()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseCoins1", 1, false);
	}
	void onBuyCoins2()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseCoins2", 1, false);
	}
	void onBuyCoins3()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseCoins3", 1, false);
	}
	void onBuyCoins4()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseCoins4", 1, false);
	}
	void onBuyCoins5()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseCoins5", 1, false);
	}

	void onBuyRubies1()
	{
		if(!purchasesBlocked)
		PurchaseManager.instance.startPurchase("purchaseRubies1", 1, false);
	}
	void onBuyRubies2()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseRubies2", 1, false);
	}
	void onBuyRubies3()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseRubies3", 1, false);
	}
	void onBuyRubies4()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseRubies4", 1, false);
	}
	void onBuyRubies5()
	{
		if(!purchasesBlocked)
			PurchaseManager.instance.startPurchase("purchaseRubies5", 1, false);
	}
}
