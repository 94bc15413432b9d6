/*
 * Turns each game event into one line of text and writes it, prefixed "[Analytics]", to the Unity
 * log through the single private report method. The instance getter finds an existing component in
 * the scene or builds one on a new object kept across level loads, so callers can use
 * AnalyticsManager.instance from any scene.
 */
using UnityEngine;

// Game events for the analytics service (outside the game): each event is logged.
public class AnalyticsManager : MonoBehaviour {

	/// <summary>
	/// The cached reference is filled on first access, first from a component already in the scene
	/// and otherwise from a new object; DontDestroyOnLoad keeps that object when levels change, so
	/// the getter does not return null.
	/// </summary>
	private static AnalyticsManager _inctance = null;
	public static AnalyticsManager instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;
				if (_inctance == null)
				{
					GameObject go = new GameObject("AnalyticsManager");
					_inctance = go.AddComponent<AnalyticsManager>();
					DontDestroyOnLoad(go);
				}
			}

			return _inctance;
		}
	}

	public void buttonPressedEvent(string button) { report("Button pressed: " + button); }
	public void buyItemEvent(string item) { report("Buy item: " + item); }
	public void useSkillEvent(string skill) { report("Use skill: " + skill); }
	public void logPurchaseSuccessful(string productId) { report("Purchase successful: " + productId); }
	public void logPurchaseCancelled(string productId) { report("Purchase cancelled: " + productId); }
	public void logPurchaseFailed(string productId) { report("Purchase failed: " + productId); }

	/// <summary>
	/// timed only adds a suffix; for example, reportCustomEvent("Shop", true) logs "[Analytics]
	/// Shop (timed)".
	/// </summary>
	public void reportCustomEvent(string eventName, bool timed = false) {
		report(eventName + (timed ? " (timed)" : string.Empty));
	}

	/// <summary>
	/// Each flag is written as True or False; for example, mission 3 with only the quickness star
	/// and 1200 scores logs "Mission 3 complete: quickness True, accuracy False, broken cannons
	/// False, scores 1200".
	/// </summary>
	public void missionCompteleEvent(int mission, bool quickStar, bool accuracyStar, bool brockenStar, int scores) {
		report("Mission " + mission + " complete: quickness " + quickStar + ", accuracy " + accuracyStar
			+ ", broken cannons " + brockenStar + ", scores " + scores);
	}

	private void report(string message) {
		Debug.Log("[Analytics] " + message);
	}
}
