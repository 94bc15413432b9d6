/*
 * Loads a locale's strings and font settings from an XML text asset in Resources and serves them
 * by key. The first read through any accessor triggers ensureLoaded, which loads the locale stored
 * in PersistentData. switchLocales reloads, saves the loaded locale back and tells
 * LocalizationHelper if one exists. A missing key falls back to the key itself, and item info is
 * built from two suffixed keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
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
	public Vector2 scale;
	public Vector2 offset;
}

// Strings of the current locale, from Resources/Strings/<locale>.xml:
// <Strings><font scaleX="1" scaleY="1" offsetX="0" offsetY="0"/><item key="KEY">text</item>...</Strings>
public class StringsManager : MonoBehaviour {

	private Dictionary<string, string> _strings = null;
	private FontSettings _fontSettings;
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
		// A null key, or one the locale lacks, comes back unchanged: getString("PLAY") with no
		// PLAY item gives "PLAY", and null gives null.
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

		if (LocalizationHelper.I != null) {
			LocalizationHelper.I.onSwitchLocale(_currentLocale);
		}
	}

	private void ensureLoaded() {
		if (_strings == null) {
			loadLocale(PersistentData.getLanguage());
		}
	}

	private void loadLocale(string locale) {
		_currentLocale = locale;
		_strings = new Dictionary<string, string>();

		XmlDocument locXmlDocument = new XmlDocument();
		locXmlDocument.XmlResolver = null;
		// Resources.Load gives null for a missing asset, so an unknown locale throws here at
		// .text.
		locXmlDocument.LoadXml(((TextAsset)Resources.Load("Strings/" + locale)).text);

		XmlNode font = locXmlDocument.SelectSingleNode("Strings/font");
		_fontSettings = new FontSettings();
		_fontSettings.scale = new Vector2(readFloat(font, "scaleX"), readFloat(font, "scaleY"));
		_fontSettings.offset = new Vector2(readFloat(font, "offsetX"), readFloat(font, "offsetY"));

		foreach (XmlNode node in locXmlDocument.SelectNodes("Strings/item")) {
			// A repeated key keeps the text of the last item.
			_strings[node.Attributes["key"].Value] = node.InnerText;
		}
	}

	private static float readFloat(XmlNode node, string attribute) {
		// The invariant culture makes "1.5" parse the same under any device locale. A missing
		// attribute throws.
		return float.Parse(node.Attributes[attribute].Value, CultureInfo.InvariantCulture);
	}
}
