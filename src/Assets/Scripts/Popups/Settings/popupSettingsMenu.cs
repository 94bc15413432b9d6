/*
 * Settings popup with toggles for music, sound effects and camera movement. Awake reports a
 * "Settings" analytics event, moves the back button, finds the labels and calls build, which
 * rewrites every label from SettingsManager state. Each toggle handler flips one SettingsManager
 * value, reports it to analytics and calls build again, so the On/Off text follows the new value.
 * Back reactivates the main menu's FB button and then closes the popup.
 */
using UnityEngine;

public class popupSettingsMenu : popupBase {
	private UILabel _titleLabel;
	private UILabel _backButtonLabel;
	private UILabel _musicLabel;
	private UILabel _effectsLabel;
	private UILabel _musicStateLabel;
	private UILabel _effectsStateLabel;
    private UILabel _languageLabel;
	private UILabel _cameraLabel;

	// Use this for initialization
	void Awake () {
		// Reported on every Awake, so each opening of the popup is counted as one press.
		AnalyticsManager.instance.buttonPressedEvent("Settings");
		
		base.init();
		
		_titleLabel = transform.FindChild("Camera/AnchorCenter/Panel/titleLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_titleLabel);
		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		base.makeRelativeSize(_backButtonLabel);
		// The back button's y position is forced to -120 on each Awake, while its x and z stay as
		// laid out in the prefab.
		Vector3 pos = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition;
		pos = new Vector3(pos.x, -120f, pos.z);
		transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition = pos;
		
		_effectsStateLabel = transform.FindChild("Camera/AnchorCenter/Panel/EffectsButton/value").GetComponent<UILabel>();
		base.makeRelativeSize(_effectsStateLabel);
		_musicStateLabel = transform.FindChild("Camera/AnchorCenter/Panel/MusicButton/value").GetComponent<UILabel>();
		base.makeRelativeSize(_musicStateLabel);
		
		_musicLabel = transform.FindChild("Camera/AnchorCenter/Panel/musicLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_musicLabel);
		_effectsLabel = transform.FindChild("Camera/AnchorCenter/Panel/effectsLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_effectsLabel);
		_cameraLabel = transform.FindChild("Camera/AnchorCenter/Panel/cameraLabel").GetComponent<UILabel>();
		base.makeRelativeSize(_cameraLabel);

        _languageLabel = transform.FindChild("Camera/AnchorCenter/Panel/LanguageButton/label").GetComponent<UILabel>();
        base.makeRelativeSize(_languageLabel);

		build();
	}
	
	private void build()
	{
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_titleLabel.text = StringsManager.instance.getString("Settings");
		
		// Both state labels are recomputed from the current settings, so build can be called any
		// number of times to refresh them.
		_effectsStateLabel.text = SettingsManager.instance.effectsEnabled == true ? StringsManager.instance.getString("On") : StringsManager.instance.getString("Off");
		_musicStateLabel.text = SettingsManager.instance.musicEnabled == true ? StringsManager.instance.getString("On") : StringsManager.instance.getString("Off");
		
		_musicLabel.text = StringsManager.instance.getString("Music");
		_effectsLabel.text = StringsManager.instance.getString("SoundEffects");
        _cameraLabel.text = StringsManager.instance.getString("CameraSettings");

		// The label under LanguageButton shows Off when cameraMode is InstantlyMove and On for any
		// other mode.
		_languageLabel.text = SettingsManager.instance.cameraMode == CameraMode.InstantlyMove ? StringsManager.instance.getString("Off") : StringsManager.instance.getString("On");
	}

	private void onBack()
	{
		MainMenuEventHandler.instance.showFBButtonActive();
		PopupManager.instance.closePopup(gameObject);
	}
	
	private void onMusic()
	{
		SettingsManager.instance.musicEnabled = !SettingsManager.instance.musicEnabled;
		// A bool joined to a string reads True or False, so enabling music reports "Music option
		// set to True".
		AnalyticsManager.instance.reportCustomEvent("Music option set to " + SettingsManager.instance.musicEnabled, false);
		
		build();
	}
	
	private void onEffects()
	{
		SettingsManager.instance.effectsEnabled = !SettingsManager.instance.effectsEnabled;
		AnalyticsManager.instance.reportCustomEvent("Effects option set to " + SettingsManager.instance.effectsEnabled, false);
		
		// The global listener volume is set to 1 when effects are enabled and 0 when they are
		// disabled.
		AudioListener.volume = SettingsManager.instance.effectsEnabled == true ? 1 : 0;
		
		build ();
	}

    private void onLanguage()
    {
        // Only the two known modes are swapped: InstantlyMove becomes SmoothlyMove and back again.
        // Any other mode is left unchanged but is still reported and redrawn.
        if(SettingsManager.instance.cameraMode == CameraMode.InstantlyMove) {
            SettingsManager.instance.cameraMode = CameraMode.SmoothlyMove;
        } else if ( SettingsManager.instance.cameraMode == CameraMode.SmoothlyMove) {
            SettingsManager.instance.cameraMode = CameraMode.InstantlyMove;
        }

        AnalyticsManager.instance.reportCustomEvent("Camera mode option set to " + SettingsManager.instance.cameraMode, false);

        build();
    }
}
