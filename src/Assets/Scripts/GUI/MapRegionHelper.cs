/*
 * Clicking a map region opens the detail map for its worldId. Nothing happens while a popup, the
 * detail map, a new-location display or the armory tutorial stage is active.
 */
using UnityEngine;

public class MapRegionHelper : MonoBehaviour 
{
	public int worldId;

	void OnMouseDown()
	{
		if (PopupManager.instance.isPopupActive() || GUIScreensManager.instance.currentScreen == ScreenType.DetailMap || GameplayManager.showNewLocation)
			return;

		if (TutorialManager.instance.currentStage == TutorialStage.ARMORY_STAGE)
			return;

		SoundFactory.I.PlayButtonSound();

		CompanyManager.currentChapter = worldId;

		AnalyticsManager.instance.buttonPressedEvent("World "+worldId+" ");

		GUIScreensManager.instance.showScreen(ScreenType.DetailMap);
	}
}
