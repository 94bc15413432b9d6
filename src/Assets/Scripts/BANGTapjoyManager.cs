/*
 * Connects the game to Tapjoy on Android and turns earned Tap Points into in-game gold. Awake
 * initializes the SDK and requests the current point balance, and Start subscribes the handlers to
 * TapjoyAndroidManager's events, both only when GlobalConfig enables Tapjoy. When the balance
 * arrives, the whole amount is spent on Tapjoy's side, and only the spend-success callback adds it
 * to the player's gold. The two callbacks share the amount through _pointsToGrant. Most other
 * handlers only log.
 */
using UnityEngine;
using System;
using System.Collections;
using AssemblyCSharp;

public class BANGTapjoyManager : MonoBehaviour
{
    public string TAG = "TAPJOY";

    /// <summary>
    /// Set only after init and the balance request succeed, so it stays null when Tapjoy is
    /// disabled or init throws.
    /// </summary>
    private static BANGTapjoyManager _instance;

    public static bool isShowView = false;

    /// <summary>
    /// Holds the balance between the update callback that starts a spend and the success callback
    /// that grants it. It is reset to 0 after a grant, and a failed spend leaves it until the next
    /// update overwrites it.
    /// </summary>
    private int _pointsToGrant;

    public static BANGTapjoyManager instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        TSLogger.DEBUG(TAG, "init tapjoy");

        if (GlobalConfig.instance.useTapjoy)
        {
            try
            {
                TapjoyAndroid.init(GlobalConfig.instance.TAPJOY_APP_ID, GlobalConfig.instance.TAPJOY_APP_SECRET, false);
                // Asks for the balance; the answer arrives later through getUpdatePointsEvent once
                // Start has subscribed it.
                TapjoyAndroid.getTapPoints();
                _instance = this;
            }
            catch (System.Exception)
            {
                TSLogger.DEBUG(TAG, "init tapjoy failed");
                // Runs the same unsubscribe path used at teardown. Start still subscribes
                // afterwards if useTapjoy is set.
                OnDisable();
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Runs whether or not Tapjoy is enabled.
        PersistentData.setLanguage("LocaleEn");

        if (GlobalConfig.instance.useTapjoy)
        {
            TapjoyAndroidManager.featuredAppDidLoadEvent += featuredAppDidLoadEvent;
            TapjoyAndroidManager.featuredAppFailedToLoadEvent += featuredAppFailedToLoadEvent;

            TapjoyAndroidManager.getUpdatePointsEvent += getUpdatePointsEvent;
            TapjoyAndroidManager.getUpdatePointsFailedEvent += getUpdatePointsFailedEvent;

            TapjoyAndroidManager.getSpendPointsResponseEvent += getSpendPointsResponseEvent;
            TapjoyAndroidManager.getSpendPointsResponseFailedEvent += getSpendPointsResponseFailedEvent;

            TapjoyAndroidManager.getAwardPointsResponseEvent += getAwardPointsResponseEvent;
            TapjoyAndroidManager.getAwardPointsResponseFailedEvent += getAwardPointsResponseFailedEvent;

            TapjoyAndroidManager.earnedTapPointsEvent += earnedTapPointsEvent;

            TapjoyAndroidManager.purchasedItemsDidLoadEvent += purchasedItemsDidLoadEvent;
            TapjoyAndroidManager.virtualGoodsDownloadedEvent += virtualGoodsDownloadedEvent;

            TapjoyAndroidManager.getDisplayAdResponseEvent += getDisplayAdResponseEvent;
            TapjoyAndroidManager.getDisplayAdResponseFailedEvent += getDisplayAdResponseFailedEvent;
        }
    }

    void OnDisable()
    {
        // The config instance is tested before its flag is read, so teardown does not dereference
        // a config that is already gone.
        if (GlobalConfig.instance && GlobalConfig.instance.useTapjoy)
        {
            TapjoyAndroidManager.featuredAppDidLoadEvent -= featuredAppDidLoadEvent;
            TapjoyAndroidManager.featuredAppFailedToLoadEvent -= featuredAppFailedToLoadEvent;

            TapjoyAndroidManager.getUpdatePointsEvent -= getUpdatePointsEvent;
            TapjoyAndroidManager.getUpdatePointsFailedEvent -= getUpdatePointsFailedEvent;

            TapjoyAndroidManager.getSpendPointsResponseEvent -= getSpendPointsResponseEvent;
            TapjoyAndroidManager.getSpendPointsResponseFailedEvent -= getSpendPointsResponseFailedEvent;

            TapjoyAndroidManager.getAwardPointsResponseEvent -= getAwardPointsResponseEvent;
            TapjoyAndroidManager.getAwardPointsResponseFailedEvent -= getAwardPointsResponseFailedEvent;

            TapjoyAndroidManager.earnedTapPointsEvent -= earnedTapPointsEvent;

            TapjoyAndroidManager.purchasedItemsDidLoadEvent -= purchasedItemsDidLoadEvent;
            TapjoyAndroidManager.virtualGoodsDownloadedEvent -= virtualGoodsDownloadedEvent;

            TapjoyAndroidManager.getDisplayAdResponseEvent -= getDisplayAdResponseEvent;
            TapjoyAndroidManager.getDisplayAdResponseFailedEvent -= getDisplayAdResponseFailedEvent;
        }
    }

    void OnDestroy()
    {
        // Repeats the unsubscribe so that destruction without a prior disable still detaches every
        // handler.
        OnDisable();
    }

    public void ShowOfferwall()
    {
        Debug.Log("[Tapjoy] show offers screen");
        // Not gated on useTapjoy or on a successful init.
        TapjoyAndroid.showOffers();
    }

    void featuredAppDidLoadEvent(Hashtable ht)
    {
        TSLogger.DEBUG(TAG, "featuredAppDidLoadEvent");
    }

    void featuredAppFailedToLoadEvent()
    {
        TSLogger.DEBUG(TAG, "featuredAppFailedToLoadEvent");
    }

    //The rate of point exchange we are referring to is 1 Tap Point for every 1 of your in-game currency, not 100 as you specified.
    //If 500 Tap Points were to be earned, then it would be calling updatePointsDelegate with 500 as the parameter and you would then call Tapjoy.spendTapPoints for 500. 
    //just need to make sure that the amount of Tap Points we see is the same as what you are granting.
    void getUpdatePointsEvent(int points)
    {
        TSLogger.DEBUG(TAG, "getUpdatePointsEvent( " + points + " )");

        // A zero or negative balance starts no spend and leaves _pointsToGrant unchanged.
        if (points <= 0)
        {
            return;
        }
        
        // Example: a balance of 500 stores 500 here, then spends 500. When the spend succeeds, 500
        // gold is added and the field goes back to 0.
        _pointsToGrant = points;
        TapjoyAndroid.spendTapPoints(points);
    }

    void getUpdatePointsFailedEvent(string error)
    {
        TSLogger.DEBUG(TAG, "getUpdatePointsFailedEvent: " + error);
    }

    void getSpendPointsResponseEvent(string param)
    {
        TSLogger.DEBUG(TAG, "getSpendPointsResponseEvent: " + param);

        // The gold comes from the stored amount, not from param, so this relies on the update
        // callback having run first.
        PlayerProfile.adjustGold(_pointsToGrant);
        PlayerProfile.save();
        // Clearing it means a repeated success callback adds nothing more.
        _pointsToGrant = 0;
    }

    void getSpendPointsResponseFailedEvent(string error)
    {
        TSLogger.DEBUG(TAG, "getSpendPointsResponseFailedEvent: " + error);
    }

    void getAwardPointsResponseEvent(string param)
    {
        TSLogger.DEBUG(TAG, "getAwardPointsResponseEvent: " + param);
    }

    void getAwardPointsResponseFailedEvent(string error)
    {
        TSLogger.DEBUG(TAG, "getAwardPointsResponseFailedEvent: " + error);
    }

    void earnedTapPointsEvent(string param)
    {
        TSLogger.DEBUG(TAG, "earnedTapPointsEvent: " + param);
    }

    void purchasedItemsDidLoadEvent(ArrayList items)
    {
        TSLogger.DEBUG(TAG, "purchasedItemsDidLoad. total items: " + items.Count);
    }

    void virtualGoodsDownloadedEvent(string productName)
    {
        TSLogger.DEBUG(TAG, "virtualGoodsDownloadedEvent with productName: " + productName);
    }

    void getDisplayAdResponseEvent()
    {
        TSLogger.DEBUG(TAG, "getDisplayAdResponseEvent");
    }

    void getDisplayAdResponseFailedEvent(string error)
    {
    }
}
