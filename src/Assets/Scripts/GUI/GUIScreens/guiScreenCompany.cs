/*
 * Shows the briefing text for the player's current mission and starts that mission. Awake caches
 * the labels and the scroll view by hierarchy path, hides the social buttons that the global
 * config turns off, fills the labels through build and opens a full-screen ad. Start then resets
 * the scroll view. The start handler splits the flat mission number into a chapter and a slot,
 * five missions per chapter, to pick the location before starting the game. The back handler
 * returns to the detailed map.
 */
using UnityEngine;

public class guiScreenCompany : guiScreenBase {

	private UILabel _briefingLabel;
	private UIDraggablePanel _panel;

	private UILabel _backButtonLabel;
	private UILabel _startButtonLabel;
	/// <summary>
	/// Vertical drag amount that only updateScroll advances; it is never reset, so a later
	/// startScroll carries on from where the last scroll stopped.
	/// </summary>
	private float _scrollPosition;
	
	public static guiScreenCompany instance;

	private void	Awake()                                               
	{
		init();
		instance = this;
		_briefingLabel = transform.FindChild("Camera/ScrollView/BriefingText").GetComponent<UILabel>();
		makeRelativeSize(_briefingLabel);
		_backButtonLabel = transform.FindChild("Camera/AnchorLeftTop/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);
		_startButtonLabel = transform.FindChild("Camera/AnchorRightBottom/Panel/StartButton/label").GetComponent<UILabel>();
		makeRelativeSize(_startButtonLabel);
		_panel = transform.FindChild("Camera/ScrollView").GetComponent<UIDraggablePanel>();

		if(GlobalConfig.instance.ADEnabled){
			Vector3 startPosition = transform.FindChild("Camera/AnchorLeftTop/Panel/BackButton").transform.localPosition;
			// With ads enabled the back button is moved to a fixed local y of 196, keeping its x
			// and z.
			startPosition = new Vector3(startPosition.x, 196, startPosition.z);
			transform.FindChild("Camera/AnchorLeftTop/Panel/BackButton").transform.localPosition = startPosition;
		}

		if(!GlobalConfig.instance.useFacebook)
			transform.FindChild("Camera/AnchorLeftBottom/Panel/FacebookButton").gameObject.SetActiveRecursively(false);
		if(!GlobalConfig.instance.useTwitter)
			transform.FindChild("Camera/AnchorLeftBottom/Panel/TwitterButton").gameObject.SetActiveRecursively(false);

		build();			
		ADManager.instance.showFullScreenBanner(true);
	}

	private void	Start ()
	{
		// This is done in Start, after every Awake has run, so the scroll view begins at its reset
		// position.
		_panel.ResetPosition();
	}
	
	private void	build()
	{
		string briefingKey = "mission_" + PlayerProfile.getPlayerProgress().currentMission.ToString();
		_briefingLabel.text = StringsManager.instance.getString(briefingKey);
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_startButtonLabel.text = StringsManager.instance.getString("Play");
	}

	private void	startScroll()
	{
		// Calls updateScroll right away and then every 0.01 s until cancelScroll stops it.
		InvokeRepeating("updateScroll", 0, 0.01f);
	}

	private void	cancelScroll()
	{
		CancelInvoke("updateScroll");
	}

	private void	updateScroll()
	{
		// The amount grows without any upper limit: after 50 calls the drag amount is 0.5.
		_scrollPosition += 0.01f;
		_panel.SetDragAmount(0, _scrollPosition, false);
	}

	private void	onStart()
	{
		AnalyticsManager.instance.buttonPressedEvent("Company screen. Start");

		GUIScreensManager.instance.showScreen(ScreenType.None);

		// There are five missions per chapter, so mission 12 gives chapter 2 and slot 12 - 10 = 2.
		int cindex = PlayerProfile.getPlayerProgress().currentMission / 5;
		int mIndex = PlayerProfile.getPlayerProgress().currentMission - cindex * 5;
		GameplayManager.locationSingleplayer = CompanyManager.instance.chapters[cindex].missions[mIndex].locationName;
		MainMenuEventHandler.instance.startGame();

		ADManager.instance.hideBanner();
	}

	private void	onBack()
	{
		// Leaving this screen before the tutorial is finished switches the tutorial off.
		if(TutorialManager.instance.isCompleted == false)
			TutorialManager.instance.setEnabled(false);
		GUIScreensManager.instance.showScreen(ScreenType.DetailMap);
	}
}
