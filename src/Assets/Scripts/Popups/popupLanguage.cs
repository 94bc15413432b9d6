/*
 * Lets the player switch between the LocaleEn and LocaleRu string sets and shows which one is
 * active. Awake caches the back-button label along with its unresized scale and height, keeps
 * either Back or Ok depending on the loaded scene, and calls build. onSwitch changes the locale
 * through StringsManager and then calls build again, so the label text, switcher sprite and marker
 * lamps follow the new locale.
 */
using UnityEngine;

public class popupLanguage : popupBase {

	private UISprite _switcherSprite, _switcherSprite2;
	private UISprite _englishMarker, _chineseMarker;
	private UILabel _backButtonLabel;
	private float fontSizeDefault, heightDefault;
	
	void Awake () {
		AnalyticsManager.instance.buttonPressedEvent("Language");
		
		init();
		_backButtonLabel = transform.FindChild("Camera/Anchor/Panel/BackButton/label").GetComponent<UILabel>();

		// These values are captured before makeRelativeSize runs so that build can return the
		// label to them. The x scale is reused for all three axes.
		fontSizeDefault = _backButtonLabel.transform.localScale.x;
		heightDefault = _backButtonLabel.transform.localPosition.y;
		
		makeRelativeSize(_backButtonLabel);
		
		// Exactly one of the two buttons stays: Back in the MainMenu scene, Ok in any other scene.
		if (Application.loadedLevelName != "MainMenu") {
			transform.FindChild("Camera/Anchor/Panel/BackButton").gameObject.SetActiveRecursively(false);
		}
		else
		{
			transform.FindChild("Camera/Anchor/Panel/OkButton").gameObject.SetActiveRecursively(false);		
		}
		
		_switcherSprite = transform.FindChild("Camera/Anchor/Panel/switcherSprite").GetComponent<UISprite>();
		_switcherSprite2 = transform.FindChild("Camera/Anchor/Panel/switcherSprite2").GetComponent<UISprite>();

		_englishMarker = transform.FindChild("Camera/Anchor/Panel/englishMarker").GetComponent<UISprite>();
		_chineseMarker = transform.FindChild("Camera/Anchor/Panel/chineseMarker").GetComponent<UISprite>();

		build();
	}

	private void build() {
		// Restores the values taken in Awake before resizing again, so each build after a switch
		// starts from the same transform rather than from what an earlier pass left.
		_backButtonLabel.transform.localScale = new Vector3(fontSizeDefault, fontSizeDefault, fontSizeDefault);
		
		_backButtonLabel.transform.localPosition = new Vector3(_backButtonLabel.transform.localPosition.x, heightDefault, _backButtonLabel.transform.localPosition.z);
		
		init();
		makeRelativeSize(_backButtonLabel);

		_backButtonLabel.text = StringsManager.instance.getString("Back");
		
		// A locale other than these two leaves the sprites and lamps as they were.
		if (StringsManager.instance.currentLocale == "LocaleEn") {
			_switcherSprite.gameObject.active = true;
			_switcherSprite2.gameObject.active = false;

			_englishMarker.spriteName = "language_switcher_green_lamp";
			_chineseMarker.spriteName = "language_switcher_red_lamp";

		}
		else if (StringsManager.instance.currentLocale == "LocaleRu"){
			_switcherSprite.gameObject.active = false;
			_switcherSprite2.gameObject.active = true;

			_englishMarker.spriteName = "language_switcher_red_lamp";
			_chineseMarker.spriteName = "language_switcher_green_lamp";
		}
	}
	
	void onSwitch() {

		// Toggles only between the two known locales; any other locale is left unchanged, though
		// build still runs.
		if (StringsManager.instance.currentLocale == "LocaleEn") {
			StringsManager.instance.switchLocales("LocaleRu");	
		}
		else if (StringsManager.instance.currentLocale == "LocaleRu"){
			StringsManager.instance.switchLocales("LocaleEn");	
		}
		
		build();		
	}
	
	void onBack() {
		PopupManager.instance.showPopup(MainMenu.I._settingsPopup);
		PopupManager.instance.closePopup(gameObject);
	}
	
	void onOk() {
		// Because of the one-second delay, initTutorial runs on the handler after closePopup has
		// already been called here.
		GameGuiEventsHandler.instance.Invoke("initTutorial", 1.0f);
		PopupManager.instance.closePopup(gameObject);
	}
	
}
