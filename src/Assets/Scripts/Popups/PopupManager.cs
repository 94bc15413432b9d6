using UnityEngine;
using System.Collections.Generic;

// Opens popups from their prefabs and keeps the open ones: while one is open the menu
// behind it (PostSignMenuButtonB, MapRegionHelper, shop items) ignores taps.
public class PopupManager : MonoBehaviour {

	public GameObject _networkPopup;

	private List<GameObject> _openPopups = new List<GameObject>();
	private GameObject _managedPopup;

	private static PopupManager _inctance = null;
	public static PopupManager instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(PopupManager)) as PopupManager;
				if (_inctance == null)
				{
					_inctance = new GameObject("PopupManager").AddComponent<PopupManager>();
				}
			}

			return _inctance;
		}
	}

	public GameObject showPopup(GameObject prefab) {
		if (prefab == null) {
			Debug.LogError("PopupManager: no popup prefab to show");
			return null;
		}

		GameObject popup = (GameObject)Instantiate(prefab);
		_openPopups.Add(popup);
		return popup;
	}

	// a popup its caller closes itself (the purchase waiting popup); one at a time
	public GameObject showManagedPopup(GameObject prefab) {
		if (_managedPopup != null) {
			closePopup(_managedPopup);
		}

		_managedPopup = showPopup(prefab);
		return _managedPopup;
	}

	public GameObject showCannonPopup(GameObject prefab, GunTypes gunType) {
		GameObject popup = showPopup(prefab);
		if (popup != null) {
			popup.GetComponent<popupBaseCannon>().buildInfo(gunType);
		}
		return popup;
	}

	public GameObject showManowarPopup(GameObject prefab, ManowarTypes manowarType) {
		GameObject popup = showPopup(prefab);
		if (popup != null) {
			popup.GetComponent<popupManowarInfo>().buildInfo(manowarType);
		}
		return popup;
	}

	public void closePopup(GameObject popup) {
		if (popup == null) {
			return;
		}

		_openPopups.Remove(popup);
		if (popup == _managedPopup) {
			_managedPopup = null;
		}
		Destroy(popup);
	}

	public bool isPopupActive() {
		_openPopups.RemoveAll(delegate (GameObject p) { return p == null; });
		return _openPopups.Count > 0;
	}
}
