/*
 * Handles a click on a main-menu button. It acts only when no popup, window or new-difficulty
 * notice is showing and isStarted has been set. It then plays the button sound and either opens a
 * store web page or shows the settings, difficulty or credits popup. The popup variant depends on
 * the platform.
 */
using UnityEngine;

public class PostSignMenuButtonB : MonoBehaviour {

    // when false skip menu button actions until first time start button pressed
    public static bool isStarted = false;

	public bool goToItunes;
	public GUIScreen target_screen;
	
	void OnMouseDown(){
		if (!PopupManager.instance.isPopupActive () && !GameplayManager.showNewDifficulty && !GUIScreensManager.instance.isWindowActive () && isStarted) {
			SoundFactory.I.PlayButtonSound ();
			if (goToItunes) {
				// When offline, the network popup is shown instead of opening the page.
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					PopupManager.instance.showPopup(PopupManager.instance._networkPopup);
				} else {
					Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
				}
			} else {
				// Any target_screen other than Settings, ChangeDiff or Credits does nothing beyond
				// the sound.
				if (target_screen == GUIScreen.Settings) {
					MainMenuEventHandler.instance.hideFBButtonActive();	
					if( SystemManager.platform == BangPlatform.iPhone5) {
						PopupManager.instance.showPopup (MainMenu.I._settingsPopupNew);
					}else
						PopupManager.instance.showPopup (MainMenu.I._settingsPopup);
				} 
				else if (target_screen == GUIScreen.ChangeDiff) {
					MainMenuEventHandler.instance.hideFBButtonActive();
					AnalyticsManager.instance.buttonPressedEvent("Company");
                    if( SystemManager.platform == BangPlatform.iPhone5 ) {
						PopupManager.instance.showPopup(MainMenu.I._diffPopupNew);
					}else
                    PopupManager.instance.showPopup(MainMenu.I._diffPopup);

				}
				else if (target_screen == GUIScreen.Credits) {
					MainMenuEventHandler.instance.hideFBButtonActive();
					// Only the credits popup also hides the banner ad.
					ADManager.instance.hideBanner();
					if( SystemManager.platform == BangPlatform.iPhone5 ) {
						PopupManager.instance.showPopup (MainMenu.I._creditsPopupNew);
					}else
						PopupManager.instance.showPopup (MainMenu.I._creditsPopup);
				}
			}
		}
	}	
}
