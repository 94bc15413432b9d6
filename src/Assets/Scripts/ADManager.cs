/*
 * Shows banner and full-screen ads, but only while the global ad flag is on and the player has not
 * paid. Banner requests are not sent to the plugin right away. showBanner and hideBanner record a
 * pending command through pushAction, and the next Update runs it and resets it to EMPTY. Update
 * also adds frame time to a shared timer, which limits timed full-screen ads to one every 120
 * seconds. Plugin event handlers report banner results to analytics and start caching a new
 * interstitial after a load failure or a finished interstitial.
 */
using UnityEngine;

public class ADManager : MonoBehaviour
{

    /// <summary>
    /// Banner position requested by callers; Update maps TOP_SMALL and BOTTOM_SMALL to the same
    /// right-hand placements as TOP_RIGHT and BOTTOM_RIGHT.
    /// </summary>
    public enum ADShowType
    {
        TOP,
        TOP_RIGHT,
        TOP_SMALL,
        BOTTOM,
        BOTTOM_SMALL,
        BOTTOM_RIGHT
    };

    /// <summary>
    /// Pending banner command: SHOW and HIDE are carried out by the next Update and then replaced
    /// by EMPTY, which means there is nothing to do.
    /// </summary>
    public enum ActionType
    {
        EMPTY,
        SHOW,
        HIDE
    };

    private static ADManager _inctance = null;

    /// <summary>
    /// Looks up the scene's ADManager on first access and caches it; while none exists, each access
    /// searches again and returns null.
    /// </summary>
    public static ADManager instance
    {
        get {

            if (_inctance == null)
            {
                _inctance = FindObjectOfType(typeof(ADManager)) as ADManager;
            }
            
            return _inctance;
        }
    }

    /// <summary>
    /// Once true, showBanner and showFullScreenBanner do nothing; set from persistent data in Start
    /// or by SetPaidUser.
    /// </summary>
    private bool m_isPaidUser;

    private ADShowType m_showType;
    private ActionType _currentAction;
    private ActionType _lastAction;
    /// <summary>
    /// Seconds added every frame in Update; timed full-screen calls compare it with 120 and reset
    /// it to 0 when they go ahead.
    /// </summary>
    private float _timer;

    /// <summary>
    /// The paid flag is read first, so a paid player never initializes the ad plugins; Unity runs
    /// OnEnable before Start, so the event handlers are attached before init.
    /// </summary>
    void Start()
    {
        m_isPaidUser = PersistentData.getPurchaseMaked();
        if (GlobalConfig.instance.ADEnabled && (!m_isPaidUser))
        {
            AdMobAndroid.init(GlobalConfig.instance.ADMOB_ANDROID);
            Debug.Log("[" + GetType() + "]AdMobAndroid Started");

            ChartBoostAndroid.init(
                "YOUR_CHARTBOOST_APP_ID",
                "YOUR_CHARTBOOST_APP_SIGNATURE"
                );
            // The session starts and a first interstitial is requested right after init, so
            // showFullScreenBanner can find one cached.
            ChartBoostAndroid.onStart();
            ChartBoostAndroid.cacheInterstitial();
            Debug.Log("[" + GetType() + "]ChartBoostAndroid Started");
        }
    }

    /// <summary>
    /// Subscribing depends only on ADEnabled, not on the paid flag, so handlers are attached for
    /// paid players as well.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("[" + GetType() + "] OnEnable");
        if (GlobalConfig.instance.ADEnabled)
        {
            AdMobAndroidManager.receivedAdEvent += adViewDidReceiveAdEvent;
            AdMobAndroidManager.failedToReceiveAdEvent += adViewFailedToReceiveAdEvent;

            ChartBoostAndroidManager.didFailToLoadInterstitialEvent += LoadMoreInetstitialFailedEvent;
            ChartBoostAndroidManager.didFinishInterstitialEvent += FinishInterstitialEvent;
        }
    }

    void OnDisable()
    {
        Debug.Log("[" + GetType()+ "] OnDisable");

        // Uses the same ADEnabled condition as OnEnable, so every handler added there is removed
        // here; the config is null-checked before its flag is read.
        if (GlobalConfig.instance != null && 
            GlobalConfig.instance.ADEnabled)
        {
            AdMobAndroidManager.receivedAdEvent                 -= adViewDidReceiveAdEvent;
            AdMobAndroidManager.failedToReceiveAdEvent          -= adViewFailedToReceiveAdEvent;

            ChartBoostAndroidManager.didFailToLoadInterstitialEvent -= LoadMoreInetstitialFailedEvent;
            ChartBoostAndroidManager.didFinishInterstitialEvent     -= FinishInterstitialEvent;

            ChartBoostAndroid.onStop();
        }
    }

    /// <summary>
    /// On regaining focus, requests more-apps content if none is cached, and pushes a pending SHOW
    /// again with the duplicate check off so it stays queued for Update.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            if (!ChartBoostAndroid.hasCachedMoreApps())
            {
                ChartBoostAndroid.cacheMoreApps();
            }

            if (_currentAction == ActionType.SHOW)
            {
                pushAction(ActionType.SHOW, false);
            }
        }
    }

    /// <summary>
    /// Carries out the queued command once: SHOW creates a banner at m_showType's placement, HIDE
    /// destroys it, and both reset to EMPTY so the plugin is called only on the frame after a
    /// request. HIDE is carried out even for paid players, which SetPaidUser relies on.
    /// </summary>
    void Update()
    {
        if (GlobalConfig.instance.ADEnabled)
        {
            if (_currentAction == ActionType.SHOW && (!m_isPaidUser))
            {
                Debug.Log("[" + GetType() + "]Creating banner");

                switch (m_showType)
                {
                    case ADShowType.TOP:
                        AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.topCenter);
                        break;

                    case ADShowType.TOP_RIGHT:
                        AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.topRight);
                        break;

                    case ADShowType.TOP_SMALL:
                        AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.topRight);
                        break;

                    case ADShowType.BOTTOM:
                        AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.bottomCenter);
                        break;

                    case ADShowType.BOTTOM_RIGHT:
                        AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.bottomRight);
                        break;

                    case ADShowType.BOTTOM_SMALL:
                        AdMobAndroid.createBanner(AdMobAndroidAd.banner, AdMobAdPlacement.bottomRight);
                        break;

                    default:
                        Debug.LogWarning("[" + GetType() + "]can't create admob banner with show type: " + m_showType.ToString());
                        break;
                }

                pushAction(ActionType.EMPTY);
            }
            else
                if (_currentAction == ActionType.HIDE)
                {
                    Debug.Log("[" + GetType() + "]Hiding banner");

                    AdMobAndroid.destroyBanner();

                    pushAction(ActionType.EMPTY);
                }
        }

        // Runs every frame whatever ADEnabled is, so the timer counts time since the last timed
        // full-screen ad or since this component began updating.
        _timer += Time.deltaTime;
    }

    /// <summary>
    /// Timed calls are limited: with _timer at 90 the call returns without showing, and at 130 it
    /// resets _timer to 0 and continues. Untimed calls neither check nor reset the timer.
    /// </summary>
    public void showFullScreenBanner(bool timed = false)
    {
        Debug.Log("[" + GetType() + "] showFullScreenBanner timed = " + timed);

        if (GlobalConfig.instance.ADEnabled && (!m_isPaidUser))
        {
            if (timed)
            {
                Debug.Log("[" + GetType() + "] fullscreen timer = " + _timer);
                if (_timer < 120)
                {
                    return;
                }
                _timer = 0;
            }
            // Queues banner removal before the interstitial; a new interstitial is requested
            // afterwards whether or not one was shown, so the next call has one ready.
            hideBanner();

            if (ChartBoostAndroid.hasCachedInterstitial())
            {
                ChartBoostAndroid.showInterstitial();
            }
            else
            {
                Debug.LogWarning("[" + GetType() + "] showFullScreenBanner failed because of ChartBoostAndroid");
            }

            ChartBoostAndroid.cacheInterstitial();
        }
    }

    /// <summary>
    /// The position is stored before SHOW is queued, so after repeated calls in one frame the
    /// latest position is used, even though pushAction drops the duplicate SHOW.
    /// </summary>
    public void showBanner(ADShowType showType)
    {
        if (GlobalConfig.instance.ADEnabled &&
            (!m_isPaidUser))
        {
            m_showType = showType;
            pushAction(ActionType.SHOW);
        }
    }

    public void hideBanner()
    {
        pushAction(ActionType.HIDE);
    }

    /// <summary>
    /// With withCheck true, a command equal to the pending one is dropped; _lastAction keeps the
    /// command that was replaced.
    /// </summary>
    private void pushAction(ActionType type, bool withCheck = true)
    {
        if (withCheck && (type == _currentAction))
            return;

        _lastAction = _currentAction;
        _currentAction = type;
    }


    /// <summary>
    /// Banner load results are only reported to analytics; a failed banner is not retried here.
    /// </summary>
    void adViewDidReceiveAdEvent()
    {
        AnalyticsManager.instance.reportCustomEvent("AdMob banner show");
    }

    void adViewFailedToReceiveAdEvent(string error)
    {
        AnalyticsManager.instance.reportCustomEvent("AdMob banner failed");
    }

    /// <summary>
    /// Queues HIDE so Update destroys any banner, then calls OnDisable directly to detach the ad
    /// handlers and stop the interstitial session while the component stays enabled.
    /// </summary>
    public void SetPaidUser()
    {
        m_isPaidUser = true;
        pushAction(ActionType.HIDE);
        OnDisable();
    }
  
    /// <summary>
    /// After a failed load, and after a finished interstitial, caching starts again so one is ready
    /// for the next showFullScreenBanner call.
    /// </summary>
    private void LoadMoreInetstitialFailedEvent(string str)
    {
        Debug.LogWarning("[" + GetType() + "] ChartBoostAndroid Load Interstitial failed. Restart caching " + str);
        ChartBoostAndroid.cacheInterstitial();
    }

    private void FinishInterstitialEvent(string str)
    {
        Debug.LogWarning("[" + GetType() + "] ChartBoostAndroid finished Interstitial. Restart caching " + str);
        ChartBoostAndroid.cacheInterstitial();
    }
}
