/*
 * Runs in-app purchases on top of the billing plugin. Start initializes billing, subscribes to its
 * events and loads the product catalog from XML into a dictionary keyed by item name.
 * startPurchase turns a name into a product ID and hands it to buyItem. buyItem either shows a
 * network popup or opens a waiting popup and requests the purchase; development builds simulate a
 * success instead. Each result handler sets lastPurchaseStatus and swaps the waiting popup for the
 * result popup, and a success also credits currency and stops ads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

public class PurchaseManager : MonoBehaviour
{

    /// <summary>
    /// Keyed by the item name from the XML, not by product ID, so the success handler scans the
    /// values to match an ID.
    /// </summary>
    private Dictionary<string, PurchaseItem>    _purchaseItems   = new Dictionary<string, PurchaseItem>();

    private bool IsBillingSupported;

    /// <summary>
    /// Result fields read after the result popup opens; NonSerialized keeps them out of the
    /// Inspector and scene data.
    /// </summary>
    [NonSerialized]
    public PurchaseStatus                       lastPurchaseStatus  = PurchaseStatus.PurchaseCancelled;
    [NonSerialized]
    public string                               lastPurchase        = string.Empty;
    [NonSerialized]
    public string                               lastPurchaseError   = string.Empty;

    /// <summary>
    /// _purchaseProcess is the popup shown while waiting; buyItem replaces _waitingPopupActive with
    /// the instance it opens, and each result handler closes that instance before opening
    /// _purchaseResult.
    /// </summary>
    public GameObject _purchaseResult;
    public GameObject _purchaseProcess;
    public GameObject _waitingPopupActive;


    private static PurchaseManager _inctance = null;

    /// <summary>
    /// Looks up the scene's PurchaseManager on first access and caches it; returns null while none
    /// exists.
    /// </summary>
    public static PurchaseManager instance
    {
        get
        {
            if (_inctance == null)
            {
                _inctance = FindObjectOfType(typeof(PurchaseManager)) as PurchaseManager;
            }
           
            return _inctance;
        }
    }

    /// <summary>
    /// Handlers are attached before the catalog loads, and OnDestroy removes each one so they do
    /// not outlive this object.
    /// </summary>
    void Start()
    {
        IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");

        IABAndroidManager.billingSupportedEvent += billingSupportedEvent;

        IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
        IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;

        IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;

        loadPurchaseItems(GlobalConfig.instance.purchasesDB);
    }

    void OnDestroy()
    {
        IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;

        IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
        IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;

        IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
    }

    /// <summary>
    /// Expects a Purchases root whose item elements have name, id, currency and value attributes;
    /// name small with currency coins and value 500 maps small to a 500-coin item. A repeated name
    /// makes Dictionary.Add throw, and a non-integer value makes Int32.Parse throw.
    /// </summary>
    private void loadPurchaseItems(TextAsset locSources)
    {
        XmlDocument locXmlDocument = new XmlDocument();
        // With no resolver, the parser does not fetch external entities or DTDs.
        locXmlDocument.XmlResolver = null;
        locXmlDocument.LoadXml(locSources.text);

        XmlNodeList lineElements = locXmlDocument.SelectNodes("Purchases/item");

        foreach (XmlNode node in lineElements)
        {
            string name = node.Attributes["name"].Value;
            string purchase_id = node.Attributes["id"].Value;
            string currency = node.Attributes["currency"].Value;
            int money = Int32.Parse(node.Attributes["value"].Value);

            _purchaseItems.Add(name, new PurchaseItem(purchase_id, currency, money));
        }
    }

    private void billingSupportedEvent(bool isSupported)
    {
        IsBillingSupported = isSupported;
    }

    private void purchaseSignatureVerifiedEvent(string signedData, string signature)
    {
    }

    /// <summary>
    /// buyItem clears lastPurchase, so a second success for the same product without a new buyItem
    /// is ignored entirely; the development-build path also ends here.
    /// </summary>
    private void purchaseSucceededEvent(string productIdentifier)
    {
        if (lastPurchase == productIdentifier)
        {
            return;
        }

        foreach (PurchaseItem item in _purchaseItems.Values)
        {
            if (productIdentifier == item.purchaseID)
            {
                // Only the currency name coins credits gold; any other name credits rubies.
                if (item.currencyName == "coins")
                {
                    PlayerProfile.adjustGold(item.moneyValue);
                }
                else
                {
                    PlayerProfile.adjustRubies(item.moneyValue);
                }

                PersistentData.SetPurchaseMaked();
                // The hard difficulty is unlocked only on the first purchase; later purchases skip
                // this block.
                if (!PersistentData.getHardAvailable()) {
                    PersistentData.setHardAvailable();
                    GameplayManager.showNewDifficulty = true;
                }
                // SetPaidUser turns off ads for this session, and the SetPurchaseMaked flag keeps
                // them off in later launches through ADManager.Start.
                ADManager.instance.SetPaidUser();
                break;
            }
        }

        // If no catalog item matches, nothing is credited, but the screens still refresh and the
        // success popup still opens.
        if (popupBank.instance)
        {
            popupBank.instance.build();
        }

        if (guiScreenShop.instance)
        {
            guiScreenShop.instance.updateMoney(); 
        }
        AnalyticsManager.instance.logPurchaseSuccessful(productIdentifier);
        lastPurchase = productIdentifier;
        lastPurchaseStatus = PurchaseStatus.PurchaseSuccessful;
        PopupManager.instance.closePopup(_waitingPopupActive);
        PopupManager.instance.showPopup(_purchaseResult);
    }

    /// <summary>
    /// Cancel and failure differ only in status and analytics call; both swap the waiting popup for
    /// the result popup.
    /// </summary>
    private void purchaseCancelledEvent(string productId)
    {
        AnalyticsManager.instance.logPurchaseCancelled(productId);
        lastPurchaseStatus = PurchaseStatus.PurchaseCancelled;
        PopupManager.instance.closePopup(_waitingPopupActive);
        PopupManager.instance.showPopup(_purchaseResult);
    }

    private void purchaseRefundedEvent(string productId)
    {
    }

    private void purchaseFailedEvent(string productId)
    {
        AnalyticsManager.instance.logPurchaseFailed(productId);
        lastPurchaseError = productId;
        lastPurchaseStatus = PurchaseStatus.PurchaseFailed;
        PopupManager.instance.closePopup(_waitingPopupActive);
        PopupManager.instance.showPopup(_purchaseResult);
    }

    private void transactionsRestoredEvent()
    {
    }

    private void transactionRestoreFailedEvent(string error)
    {
    }


    /// <summary>
    /// When offline, only a network popup opens and no purchase starts. Otherwise the waiting popup
    /// opens. In development builds, Invoke simulates a success after four seconds; Invoke passes
    /// no arguments, so the product ID is carried in _fakePurchase.
    /// </summary>
    private void buyItem(String productIdentifier, int quantity)
    {
        lastPurchase = string.Empty;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupManager.instance.showPopup(PopupManager.instance._networkPopup);
        }
        else
        {
            _waitingPopupActive = PopupManager.instance.showManagedPopup(_purchaseProcess);
            if (GlobalConfig.instance.isDevelopmentBuild)
            {
                _fakePurchase = productIdentifier;
                Invoke("makeFakePurchase", 4f);
            }
            else
            {
                IABAndroid.purchaseProduct(productIdentifier);
            }
        }
    }

    /// <summary>
    /// An unknown name makes the dictionary indexer throw KeyNotFoundException before any popup
    /// opens.
    /// </summary>
    public void startPurchase(string purchaseName, int quantity = 1, bool isPlayhaven = false)
    {
        buyItem(_purchaseItems[purchaseName].purchaseID, quantity);
    }

    /// <summary>
    /// Returns the configured amount for a catalog name; an unknown name throws as in
    /// startPurchase.
    /// </summary>
    public int getValueForPurchase(string purchaseName)
    {
        return _purchaseItems[purchaseName].moneyValue;
    }

    /// <summary>
    /// Read only by makeFakePurchase, which Invoke finds by its name string, so renaming that
    /// method breaks the development path.
    /// </summary>
    string _fakePurchase = string.Empty;

    private void makeFakePurchase()
    {
        purchaseSucceededEvent(_fakePurchase);
    }
}
