/*
 * Plays purchases in the shop and bank and checks both the screen text and the stored state.
 * PersistentData seeds gold and rubies before Start, and taps buy items by their place in the
 * list. The helpers compare the listed cannons with Balance and the equipped cannons on both menu
 * pads. Billing is answered inside the process: an unpaid buy reports failure, and a paid one is
 * raised through IABAndroidManager before the next commands run.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;

public class ShopTests {
	const string BankBack = "tap popupBank/Camera/AnchorTopLeft/Panel/BackButton";
	const string Shop = "tap StartButton\ntap PlayButton\ntap ButtonNormal\ntap ShopButton\n";

	/// <summary>
	/// Collects the cannon items under the grid in the order they are listed.
	/// </summary>
	static List<GunTypes> listed() {
		List<GunTypes> types = new List<GunTypes>();
		foreach (cannonItem item in GameObject.Find("ScrollViewCannons/UIGrid").GetComponentsInChildren<cannonItem>()) {
			types.Add(item.type);
		}
		return types;
	}

	static void assertCategorySortedByCost(CannonCategory category) {
		List<GunTypes> types = listed();
		// The list must have more than three items, each of the category (its gunType equals the
		// enum's integer value), with no cost lower than the one before it.
		Assert.True(types.Count > 3);
		for (int i = 0; i < types.Count; i++) {
			Assert.Equal((int)category, Balance.instance.cannons[types[i]].gunType);
			Assert.True(i == 0 || Balance.instance.cannons[types[i - 1]].cost <= Balance.instance.cannons[types[i]].cost);
		}
	}

	/// <summary>
	/// The slot must hold the cannon on both pads, and the cannon must be owned.
	/// </summary>
	static void assertSlot(int slot, GunTypes type) {
		Assert.Equal(type, MainMenu.I.manowar_slots_script.getCannonTypeForSlot(slot));
		Assert.Equal(type, MainMenu.I.manowar_slots_script2.getCannonTypeForSlot(slot));
		Assert.Contains(type, PlayerProfile.inventory.cannons);
	}

	[Fact]
	public void ShopBuysCannonsByCategoryIntoTheirSlotsAndAManowarThatTheNextBattleFlies() {
		Launch launch = Launch.Later();
		PersistentData.SetGold(5000);
		PersistentData.SetRubies(100);
		launch.Start(Shop);
		assertCategorySortedByCost(CannonCategory.speed);
		// Gold drops from 5000 to 4200, so speed item 2 cost 800; the button then reads Equip and
		// the cannon fills slot 0.
		string speed = launch.Play("tap item 2\ntap BuyButton\nscreen");
		Assert.Contains("coinsLabel: 4200", speed);
		Assert.Contains("BuyButton/label: Equip", speed);
		assertSlot(0, GunTypes.cannon_05);
		launch.Play("tap cannonsCategory3");
		assertCategorySortedByCost(CannonCategory.mortira);
		// The mortar lands in slot 2, and the howitzer below lands in slot 1.
		launch.Play("tap item 2\ntap BuyButton");
		assertSlot(2, GunTypes.cannon_07);
		launch.Play("tap cannonsCategory2");
		assertCategorySortedByCost(CannonCategory.gaub);
		// Howitzer item 5 is paid in rubies, 100 down to 60. Coins read 2850 after the mortar and
		// this buy.
		string rubies = launch.Play("tap item 5\ntap BuyButton\nscreen");
		assertSlot(1, GunTypes.cannon_12);
		Assert.Contains("coinsLabel: 2850", rubies);
		Assert.Contains("rubiesLabel: 60", rubies);
		Assert.Contains("popup: popupCannonInfo", launch.Play("tap DetailsButton\nscreen"));
		// Buying manowars item 2 and then item 3 takes coins from 2850 to 1200 and leaves
		// manowar09 equipped with 1600 health.
		string manowars = launch.Play("tap CloseButton\ntap ManowarsButton\ntap item 2\ntap BuyButton\ntap item 3\ntap BuyButton\nscreen");
		Assert.Contains("coinsLabel: 1200", manowars);
		Assert.Contains("healthLabel: 1600", manowars);
		Assert.Equal(ManowarTypes.manowar09, PlayerProfile.inventory.manowar);
		Assert.Equal(ManowarTypes.manowar09, MainMenu.I.manowar_slots_script2.type);
		Assert.Equal(ManowarTypes.manowar09, MainMenu.I.manowar_slots_script.type);
		Assert.Equal(1200, PersistentData.GetGold());
		// The next battle flies the bought ship, which its 1600 health label shows.
		string battle = launch.Play("tap BackButton\ntap World0\ntap Button1\ntap StartButton\nwait 1\nscreen");
		Assert.Contains("PlayerHealthBar/Label: 1600", battle);
		Assert.Equal(ManowarTypes.manowar09, GameObject.Find("PlayerManowar").GetComponent<ManowarHelper>().manowarType);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void TooLittleMoneyOpensTheBankAndBuysNothing() {
		Launch launch = Launch.Later();
		// 700 gold is short of the 800 that speed item 2 cost above, so Buy opens the bank.
		PersistentData.SetGold(700);
		string cannon = launch.Start(Shop + "tap item 2\ntap BuyButton\nscreen");
		Assert.Contains("popup: popupBank", cannon);
		Assert.DoesNotContain(GunTypes.cannon_05, PlayerProfile.inventory.cannons);
		// The first slot keeps its default, cannon_01.
		Assert.Equal(GunTypes.cannon_01, PersistentData.GetCannonTypeForSlot1());
		string ruby = launch.Play(BankBack + "\ntap cannonsCategory2\ntap item 5\ntap BuyButton\nscreen");
		Assert.Contains("popup: popupBank", ruby);
		string manowar = launch.Play(BankBack + "\ntap ManowarsButton\ntap item 3\ntap BuyButton\nscreen");
		Assert.Contains("popup: popupBank", manowar);
		// No tap missed its object, so each buy was really tried after the bank was closed.
		Assert.DoesNotContain("no active object", ruby + manowar);
		Assert.Equal(ManowarTypes.manowar07, PlayerProfile.inventory.manowar);
		Assert.Equal(700, PlayerProfile.gold);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void BankListsThePacksAndAnUnpaidBuyShowsTheFailureAndGrantsNothingFreeOpensTheOfferWall() {
		Launch launch = Launch.Later();
		string bank = launch.Start(Shop + "tap PlusButton\nscreen");
		Assert.Contains("coinsLabelValue2: 2750", bank);
		Assert.Contains("rubiesLabelValue5: 300", bank);
		// The unpaid second coins pack: billing reports "not paid", the waiting popup is kept, and
		// the result popup shows the error. Gold stays 0 and Hard stays locked.
		string buy = launch.Play("tap BuyCoinsButton2\nscreen");
		Assert.Contains("Billing: purchase com.bang.manowars.coins2 not paid", buy);
		Assert.Equal("popupWaiting(Clone)", PurchaseManager.instance._waitingPopupActive.name);
		Assert.Contains("popup: popupPurchaseResult", buy);
		Assert.Contains("messageLabel: " + StringsManager.instance.getString("PurchaseError"), buy);
		Assert.Equal(0, PlayerProfile.gold);
		Assert.False(PersistentData.getHardAvailable());
		// Button closes the result popup; while online, FreeButton opens the offer wall.
		Assert.Contains("Tapjoy: offer wall", launch.Play("tap Button\ntap FreeButton"));
		// Offline, buying shows the network popup and neither starts billing nor shows a result.
		string offline = launch.Play("offline\ntap BuyRubiesButton1\nscreen");
		Assert.Contains("popup: popupNetworkAvailable", offline);
		Assert.DoesNotContain("Billing: purchase", offline);
		Assert.DoesNotContain("popup: popupPurchaseResult", offline);
		Assert.DoesNotContain("offer wall", launch.Play("tap OkButton\ntap FreeButton"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void APaidPurchaseAddsItsCoinsEndsTheAdsAndUnlocksHardWithTheNewDifficultyPopup() {
		Launch launch = Launch.Later();
		launch.Start(Shop + "tap PlusButton\ntap BuyCoinsButton1\ntap Button");
		// The success is raised as the before action, so it arrives ahead of the wait. It gives
		// 1000 coins on both the bank and shop labels and unlocks Hard.
		string paid = launch.Play("wait 0.1\nscreen", () => IABAndroidManager.raisePurchaseSucceeded("com.bang.manowars.coins1"));
		Assert.Contains("messageLabel: " + StringsManager.instance.getString("PurchaseDone"), paid);
		Assert.Contains("popupBank/Camera/AnchorBottomLeft/Panel/coinsLabel: 1000", paid);
		Assert.Contains("guiScreenShop/Camera/AnchorBottomLeft/Panel/coinsLabel: 1000", paid);
		Assert.True(PersistentData.getHardAvailable());
		// Leaving the bank and then the shop brings the new-difficulty popup. No banner is created
		// then or after it closes.
		string menu = launch.Play("tap Button\n" + BankBack + "\nwait 0.5\ntap BackButton\nwait 0.5\nscreen");
		Assert.Contains("popup: popupNewDifficulty", menu);
		Assert.DoesNotContain("Creating banner", menu + launch.Play("tap Button\nwait 1"));
		// On the next launch the ads are not initialised, and Hard opens the map.
		string hard = launch.Start("tap StartButton\ntap PlayButton\ntap ButtonHard\nscreen");
		Assert.Contains("guiScreenMapFull/", hard);
		Assert.DoesNotContain("AdMob: init", hard);
		Assert.Equal(Difficulty.Hard, PlayerProfile.currentDifficulty);
		Assert.Equal(0, EngineHost.exceptions);
	}
}
