/*
 * Holds an inspector-set list of chapters, each a named zone with its missions, a static current
 * chapter index, and one lazily found instance kept across scene loads.
 */
using UnityEngine;

public class CompanyManager : MonoBehaviour {
	
	[System.Serializable]
	public class Chapter {
		public string name = "SomeZone";
		public Mission[] missions;
	}
	
	public Chapter [] chapters;

	public static int currentChapter;
	
    private static CompanyManager _inctance = null;
    public static CompanyManager instance
    {
        get
        {
            if (_inctance == null) {
                _inctance = FindObjectOfType(typeof(CompanyManager)) as CompanyManager;
				DontDestroyOnLoad(_inctance);
			}

            return _inctance;
		}
	}
	
	void OnApplicationQuit() {
		_inctance = null;
	}
}
