/*
 * Difficulty picker. Awake caches and scales the button labels, moves the back button down when
 * ads are enabled, and disables the Hard and Extreme choices that PersistentData reports as
 * unavailable, then sets all the texts. Each selection records an analytics event, stores the
 * difficulty on PlayerProfile, switches to the full map screen and closes this popup.
 */
using UnityEngine;

public class popupChooseDifficulty : popupBase
{
	UILabel _backButtonLabel;
	UILabel _normalButtonLabel;
	UILabel _hardButtonLabel;
	UILabel _extremeButtonLabel;
	UILabel _diffLabel;

	void Awake () {
		init();
		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);

		// With ads on, only the back button's y changes, to -120; its x and z are kept.
		if(GlobalConfig.instance.ADEnabled)
		{
			Vector3 pos = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition;
			pos = new Vector3(pos.x, -120, pos.z);
			transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition =  pos;
		}

		_normalButtonLabel = transform.FindChild("Camera/AnchorCenter/Panel/ButtonNormal/label").GetComponent<UILabel>();
		makeRelativeSize(_normalButtonLabel);
		_hardButtonLabel = transform.FindChild("Camera/AnchorCenter/Panel/ButtonHard/label").GetComponent<UILabel>();
		makeRelativeSize(_hardButtonLabel);
		_extremeButtonLabel = transform.FindChild("Camera/AnchorCenter/Panel/ButtonExtreme/label").GetComponent<UILabel>();
		makeRelativeSize(_extremeButtonLabel);
		_diffLabel = transform.FindChild("Camera/AnchorCenter/Panel/diffLabel").GetComponent<UILabel>();
		makeRelativeSize(_diffLabel);

		// A locked mode gets the disabled icon sprite and a disabled button. Nothing in this class
		// enables them again, so an unlock shows only on a later Awake.
		if(!PersistentData.getHardAvailable())
		{
			transform.FindChild("Camera/AnchorCenter/Panel/Icon2").GetComponent<UISprite>().spriteName = "icon_2_disabled";
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorCenter/Panel/ButtonHard"), false, true);
		}

		if(!PersistentData.getExtremeAvailable())
		{
			transform.FindChild("Camera/AnchorCenter/Panel/Icon3").GetComponent<UISprite>().spriteName = "icon_3_disabled";
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorCenter/Panel/ButtonExtreme"), false, true);
		}


		build();
	}

	void build()
	{
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_normalButtonLabel.text = StringsManager.instance.getString("Normal");
		_hardButtonLabel.text = StringsManager.instance.getString("Hard");
		// The Extreme button takes its text from the Bang string key.
		_extremeButtonLabel.text= StringsManager.instance.getString("Bang");
		_diffLabel.text = StringsManager.instance.getString("Difficulty");
	}

	/// <summary>
	/// Reactivates the FB button before closing, as the credits popup's back handler also does.
	/// </summary>
	void onBack()
	{
		MainMenuEventHandler.instance.showFBButtonActive();
		PopupManager.instance.closePopup(gameObject);
	}

	void onSelectNormal()
	{
		AnalyticsManager.instance.buttonPressedEvent("Normal difficulty");

		// The difficulty is stored before the map screen is shown, and this popup is closed last.
		PlayerProfile.setDifficulty(Difficulty.Normal);
		GUIScreensManager.instance.showScreen(ScreenType.FullMap);

		PopupManager.instance.closePopup(gameObject);
	}

	void onSelectHard()
	{
		AnalyticsManager.instance.buttonPressedEvent("Hard difficulty");

		PlayerProfile.setDifficulty(Difficulty.Hard);
		GUIScreensManager.instance.showScreen(ScreenType.FullMap);
		
		PopupManager.instance.closePopup(gameObject);
	}

	void onSelectExtreme()
	{
		AnalyticsManager.instance.buttonPressedEvent("Extreme difficulty");

		PlayerProfile.setDifficulty(Difficulty.Extreme);
		GUIScreensManager.instance.showScreen(ScreenType.FullMap);
		
		PopupManager.instance.closePopup(gameObject);
	}
}
