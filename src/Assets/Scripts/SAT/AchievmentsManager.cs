/*
 * The counter properties read and write PlayerPrefs on every access with no copy kept in memory,
 * so their values live outside any instance and survive level loads. _table links counter names to
 * thresholds, and several entries can share one counter (winCount has 1, 10 and 50). getEarned
 * walks the table in order, and the earned key it writes is what keeps an achievement from being
 * returned twice.
 */
using UnityEngine;
using System.Collections.Generic;

// Achievement counters, kept across runs in PlayerPrefs; an achievement is earned when its
// counter reaches its count, and getEarned() hands out the ones earned since it was last asked.
public class AchievmentsManager : MonoBehaviour {

	/// <summary>
	/// Key examples: the win counter is stored as "ach_count_winCount" and the win10 flag as
	/// "ach_earned_win10".
	/// </summary>
	private const string counterPrefix = "ach_count_";
	private const string earnedPrefix = "ach_earned_";

	/// <summary>
	/// Pairs a counter name with its descriptor, whose icon name is "achievment_" plus the id.
	/// </summary>
	private class Entry {
		public string counter;
		public AchievmentDesc desc;
		public Entry(string counter_, string id, int count) {
			counter = counter_;
			desc = new AchievmentDesc(id, "achievment_" + id, count);
		}
	}

	/// <summary>
	/// Each counter string here must match the name that the property below uses, or the threshold
	/// is checked against a counter that is never written.
	/// </summary>
	private static readonly Entry[] _table = {
		new Entry("lighingCount", "lighting10", 10),		new Entry("lighingCount", "lighting50", 50),
		new Entry("honeyCount", "honey10", 10),				new Entry("honeyCount", "honey50", 50),
		new Entry("firefallCount", "firefall10", 10),		new Entry("firefallCount", "firefall50", 50),
		new Entry("fishCount", "fish10", 10),				new Entry("frogCount", "frog10", 10),
		new Entry("rabbitCount", "rabbit10", 10),			new Entry("beeCount", "bee10", 10),
		new Entry("spiderCount", "spider10", 10),			new Entry("parashutCount", "parashut10", 10),
		new Entry("fireBonusCount", "fireBonus10", 10),		new Entry("iceBonusCount", "iceBonus10", 10),
		new Entry("doubleBonusCount", "doubleBonus10", 10),
		new Entry("critShotCount", "critShot10", 10),		new Entry("critShotCount", "critShot100", 100),
		new Entry("gunDestroyCount", "gunDestroy10", 10),	new Entry("gunDestroyCount", "gunDestroy100", 100),
		new Entry("winCount", "win1", 1),					new Entry("winCount", "win10", 10),
		new Entry("winCount", "win50", 50),					new Entry("loseCount", "lose1", 1),
		new Entry("firstLocWinCount", "firstLoc", 5),		new Entry("secondLocWinCount", "secondLoc", 5),
		new Entry("thirdLocWinCount", "thirdLoc", 5),		new Entry("fourthLocWinCount", "fourthLoc", 5),
		new Entry("trollWinCount", "troll", 2),				new Entry("twitchWinCount", "twitch", 3),
		new Entry("coinsCount", "coins1000", 1000),			new Entry("coinsCount", "coins10000", 10000),
		new Entry("rubiesCount", "rubies10", 10),			new Entry("rubiesCount", "rubies100", 100),
		new Entry("manowarTarantul", "manowarTarantul", 1),	new Entry("elephantCannonShot", "elephantCannonShot", 1),
	};

	private static AchievmentsManager _inctance = null;
	public static AchievmentsManager instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(AchievmentsManager)) as AchievmentsManager;
				if (_inctance == null)
				{
					GameObject go = new GameObject("AchievmentsManager");
					_inctance = go.AddComponent<AchievmentsManager>();
					DontDestroyOnLoad(go);
				}
			}

			return _inctance;
		}
	}

	/// <summary>
	/// The setters overwrite the stored value, so an increment such as lighingCount++ is a read
	/// followed by a write.
	/// </summary>
	public int lighingCount { get { return get("lighingCount"); } set { set("lighingCount", value); } }
	public int honeyCount { get { return get("honeyCount"); } set { set("honeyCount", value); } }
	public int firefallCount { get { return get("firefallCount"); } set { set("firefallCount", value); } }
	public int fishCount { get { return get("fishCount"); } set { set("fishCount", value); } }
	public int frogCount { get { return get("frogCount"); } set { set("frogCount", value); } }
	public int rabbitCount { get { return get("rabbitCount"); } set { set("rabbitCount", value); } }
	public int beeCount { get { return get("beeCount"); } set { set("beeCount", value); } }
	public int spiderCount { get { return get("spiderCount"); } set { set("spiderCount", value); } }
	public int parashutCount { get { return get("parashutCount"); } set { set("parashutCount", value); } }
	public int fireBonusCount { get { return get("fireBonusCount"); } set { set("fireBonusCount", value); } }
	public int iceBonusCount { get { return get("iceBonusCount"); } set { set("iceBonusCount", value); } }
	public int doubleBonusCount { get { return get("doubleBonusCount"); } set { set("doubleBonusCount", value); } }
	public int critShotCount { get { return get("critShotCount"); } set { set("critShotCount", value); } }
	public int gunDestroyCount { get { return get("gunDestroyCount"); } set { set("gunDestroyCount", value); } }
	public int winCount { get { return get("winCount"); } set { set("winCount", value); } }
	public int loseCount { get { return get("loseCount"); } set { set("loseCount", value); } }
	public int firstLocWinCount { get { return get("firstLocWinCount"); } set { set("firstLocWinCount", value); } }
	public int secondLocWinCount { get { return get("secondLocWinCount"); } set { set("secondLocWinCount", value); } }
	public int thirdLocWinCount { get { return get("thirdLocWinCount"); } set { set("thirdLocWinCount", value); } }
	public int fourthLocWinCount { get { return get("fourthLocWinCount"); } set { set("fourthLocWinCount", value); } }
	public int trollWinCount { get { return get("trollWinCount"); } set { set("trollWinCount", value); } }
	public int twitchWinCount { get { return get("twitchWinCount"); } set { set("twitchWinCount", value); } }
	public int coinsCount { get { return get("coinsCount"); } set { set("coinsCount", value); } }
	public int rubiesCount { get { return get("rubiesCount"); } set { set("rubiesCount", value); } }

	/// <summary>
	/// The two flags are stored as 0 or 1 counters, so their table entries with count 1 are earned
	/// once the flag is true.
	/// </summary>
	public bool manowarTarantul { get { return get("manowarTarantul") > 0; } set { set("manowarTarantul", value ? 1 : 0); } }
	public bool elephantCannonShot { get { return get("elephantCannonShot") > 0; } set { set("elephantCannonShot", value ? 1 : 0); } }

	// achievements reached since the last call, each handed out once
	public List<AchievmentDesc> getEarned() {
		List<AchievmentDesc> earned = new List<AchievmentDesc>();
		foreach (Entry entry in _table) {
			string key = earnedPrefix + entry.desc.id;
			// Trace: with winCount at 12 and no earned keys, win1 and win10 are returned and
			// marked while win50 is not; a second call with the counter still at 12 returns
			// nothing.
			if (!PlayerPrefs.HasKey(key) && get(entry.counter) >= entry.desc.count) {
				// The key is written while the list is built, so an achievement is handed out once
				// even if the caller drops the list.
				PlayerPrefs.SetInt(key, 1);
				earned.Add(entry.desc);
			}
		}
		return earned;
	}

	public string getIconName(AchievmentDesc item) {
		return item.iconName;
	}

	/// <summary>
	/// A counter that was never written reads as 0.
	/// </summary>
	private static int get(string counter) {
		return PlayerPrefs.HasKey(counterPrefix + counter) ? PlayerPrefs.GetInt(counterPrefix + counter) : 0;
	}

	private static void set(string counter, int value) {
		PlayerPrefs.SetInt(counterPrefix + counter, value);
	}
}
