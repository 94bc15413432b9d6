using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

// Title and description of a shop item (keys NAME_title, NAME_desc).
public class ItemInfo {
	public string title;
	public string desc;

	public ItemInfo(string title_, string desc_) {
		title = title_;
		desc = desc_;
	}
}

// Label scale and offset of a locale's font (popupBase.makeRelativeSize).
public class FontSettings {
	public Vector2 scale = new Vector2(1f, 1f);
	public Vector2 offset = new Vector2(0f, 0f);
}

// Strings of the current locale, from Resources/Strings/<locale>.xml:
// <Strings><font scaleX="1" scaleY="1" offsetX="0" offsetY="0"/><item key="KEY">text</item>...</Strings>
public class StringsManager : MonoBehaviour {

	private Dictionary<string, string> _strings = null;
	private FontSettings _fontSettings = new FontSettings();
	private string _currentLocale = string.Empty;

	private static StringsManager _inctance = null;
	public static StringsManager instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(StringsManager)) as StringsManager;
				if (_inctance == null)
				{
					GameObject go = new GameObject("StringsManager");
					_inctance = go.AddComponent<StringsManager>();
					DontDestroyOnLoad(go);
				}
			}

			return _inctance;
		}
	}

	public string currentLocale {
		get {
			ensureLoaded();
			return _currentLocale;
		}
	}

	public string getString(string key) {
		ensureLoaded();
		string value;
		if (key != null && _strings.TryGetValue(key, out value)) {
			return value;
		}
		return key;
	}

	public ItemInfo getItemInfo(string name) {
		return new ItemInfo(getString(name + "_title"), getString(name + "_desc"));
	}

	public FontSettings getFontSettings() {
		ensureLoaded();
		return _fontSettings;
	}

	public void switchLocales(string locale) {
		loadLocale(locale);
		PersistentData.setLanguage(_currentLocale);

		LocalizationHelper helper = LocalizationHelper.I;
		if (helper == null) {
			helper = FindObjectOfType(typeof(LocalizationHelper)) as LocalizationHelper;
		}
		if (helper != null) {
			helper.onSwitchLocale(_currentLocale);
		}
	}

	private void ensureLoaded() {
		if (_strings == null) {
			loadLocale(PersistentData.getLanguage());
		}
	}

	private void loadLocale(string locale) {
		TextAsset source = Resources.Load("Strings/" + locale) as TextAsset;
		if (source == null && GlobalConfig.instance != null && locale != GlobalConfig.instance.defaultLocale) {
			Debug.LogWarning("No strings for locale " + locale + ", using " + GlobalConfig.instance.defaultLocale);
			locale = GlobalConfig.instance.defaultLocale;
			source = Resources.Load("Strings/" + locale) as TextAsset;
		}

		_currentLocale = locale;
		_strings = new Dictionary<string, string>();
		_fontSettings = new FontSettings();
		if (source == null) {
			Debug.LogError("No strings for locale " + locale);
			return;
		}

		XmlDocument locXmlDocument = new XmlDocument();
		locXmlDocument.XmlResolver = null;
		locXmlDocument.LoadXml(source.text);

		XmlNode font = locXmlDocument.SelectSingleNode("Strings/font");
		if (font != null) {
			_fontSettings.scale = new Vector2(readFloat(font, "scaleX", 1f), readFloat(font, "scaleY", 1f));
			_fontSettings.offset = new Vector2(readFloat(font, "offsetX", 0f), readFloat(font, "offsetY", 0f));
		}

		foreach (XmlNode node in locXmlDocument.SelectNodes("Strings/item")) {
			_strings[node.Attributes["key"].Value] = node.InnerText;
		}
	}

	private static float readFloat(XmlNode node, string attribute, float defaultValue) {
		XmlAttribute attr = node.Attributes[attribute];
		float value;
		if (attr != null && float.TryParse(attr.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value)) {
			return value;
		}
		return defaultValue;
	}
}
