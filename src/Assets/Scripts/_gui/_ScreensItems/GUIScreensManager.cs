/*
 * Keeps one screen window open at a time. Awake maps each ScreenType to a prefab chosen by
 * platform. showScreen instantiates the prefab for the requested type, moves the camera to the
 * matching position and destroys the previous window's root. The current and previous screens are
 * tracked so that showPreviousScreen can step back one screen. Access goes through the static
 * instance, which is found or created on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIScreensManager : MonoBehaviour
{
	public GameObject _guiScreenMap;

	public GameObject _guiScreenMapDetail;

	public GameObject _guiScreenCompany;

	public GameObject _guiScreenShop;

	public GameObject _guiScreenShopCustom;

	public GameObject _guiScreenMapNew;

	public GameObject _guiScreenMapDetailNew;

	public GameObject _guiScreenShopNew;

	public GameObject _guiScreenShopCustomNew;

	public GameObject _guiScreenCompanyNew;

	private GameObject _currentWindow;

	private ScreenType _currentScreen = ScreenType.Unknown;

	private ScreenType _previousScreen = ScreenType.Unknown;

	private Dictionary<ScreenType, GameObject> _screenTemplates;

	private static GUIScreensManager _instance;

	public ScreenType currentScreen
	{
		get
		{
			return _currentScreen;
		}
	}

	public ScreenType previousScreen
	{
		get
		{
			return _previousScreen;
		}
	}

	public static GUIScreensManager instance
	{
		get
		{
			// An existing manager in the scene is looked up first. A new GameObject with the
			// component is created only if none is found.
			if (_instance == null)
			{
				_instance = (GUIScreensManager)Object.FindObjectOfType(typeof(GUIScreensManager));
				if (_instance == null)
				{
					_instance = new GameObject("GUIScreensManager").AddComponent<GUIScreensManager>();
				}
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// Only these four types get templates. showScreen logs an error for any other type except
		// None. Shop uses the custom shop prefab on both platforms.
		_screenTemplates = new Dictionary<ScreenType, GameObject>();
		if (SystemManager.platform == BangPlatform.iPhone5)
		{
			_screenTemplates.Add(ScreenType.FullMap, _guiScreenMapNew);
			_screenTemplates.Add(ScreenType.DetailMap, _guiScreenMapDetailNew);
			_screenTemplates.Add(ScreenType.Company, _guiScreenCompanyNew);
			_screenTemplates.Add(ScreenType.Shop, _guiScreenShopCustomNew);
		}
		else
		{
			_screenTemplates.Add(ScreenType.FullMap, _guiScreenMap);
			_screenTemplates.Add(ScreenType.DetailMap, _guiScreenMapDetail);
			_screenTemplates.Add(ScreenType.Company, _guiScreenCompany);
			_screenTemplates.Add(ScreenType.Shop, _guiScreenShopCustom);
		}
	}

	public bool isWindowActive()
	{
		return _currentWindow != null;
	}

	private GUIScreen oldTypeFromNew(ScreenType type)
	{
		if (type == ScreenType.Shop)
		{
			return GUIScreen.SingleplayerInventory;
		}
		if (type == ScreenType.Company)
		{
			return GUIScreen.Company;
		}
		if (type == ScreenType.DetailMap)
		{
			return GUIScreen.Map;
		}
		if (type == ScreenType.FullMap)
		{
			return GUIScreen.MapFull;
		}
		return GUIScreen.None;
	}

	public void showScreen(ScreenType screenType)
	{
		// Asking for the screen already shown does nothing, so the window is not rebuilt.
		if (screenType == _currentScreen)
		{
			return;
		}
		if (screenType == ScreenType.None)
		{
			// Closing to None destroys the window's root but leaves _previousScreen unchanged.
			if (_currentWindow != null)
			{
				Object.Destroy(_currentWindow.transform.root.gameObject);
				_currentWindow = null;
			}
			_currentScreen = screenType;
		}
		else if (_screenTemplates.ContainsKey(screenType))
		{
			CameraMover.I.ChangeCameraPos(oldTypeFromNew(screenType), 0f);
			_previousScreen = _currentScreen;
			_currentScreen = screenType;
			GameObject oldWindow = _currentWindow;
			// The new window is instantiated before the old window's root is destroyed.
			_currentWindow = (GameObject)Object.Instantiate(_screenTemplates[screenType]);
			if (oldWindow != null)
			{
				Object.Destroy(oldWindow.transform.root.gameObject);
				oldWindow = null;
			}
		}
		else
		{
			Debug.LogError("Unknown screen type!");
		}
	}

	public void showPreviousScreen()
	{
		// This toggles between two screens. After FullMap then Shop, previous is FullMap; calling
		// this shows FullMap and makes Shop the previous screen. If no screen came before,
		// previous is Unknown and showScreen logs an error.
		showScreen(_previousScreen);
	}
}
