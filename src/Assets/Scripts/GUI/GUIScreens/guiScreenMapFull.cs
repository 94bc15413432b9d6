/*
 * Shows the world map with every region the player has unlocked. Awake first disables the back,
 * tutorial and skills buttons while only the first tutorial chapter is complete. It then caches
 * the button labels, hides all five map meshes and re-enables them up to the furthest world whose
 * first mission is available, loading that world's background. It may queue the new-map popup,
 * then fills the labels through build and shows ads. Every button handler except onFree waits for
 * PostSignMenuButtonB.isStarted.
 */
using UnityEngine;

public class guiScreenMapFull : guiScreenBase {

	public GameObject[] mapMeshes; 
	
	private UILabel _backButtonLabel;
	private UILabel _shopButtonLabel;
	private UILabel _skillsButtonLabel;
	private UILabel _tutorialButtonLabel;
	
	private UITexture _mapBackground;
	private UILabel _freeButtonLabel;
	
	public static guiScreenMapFull instance;
	
	public int _newZoneOpened;

	private void	Awake() 
	{
		instance = this;
		init();

		// While the first tutorial chapter is done but the second is not, the stage is set to
		// ARMORY_STAGE and those three buttons are disabled.
		if (TutorialManager.instance.firstTutorialChapterCompleted && !TutorialManager.instance.secondTutorialChapterCompleted){
			TutorialManager.instance.setStage(TutorialStage.ARMORY_STAGE);
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton"), false);
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorBottomRight/Panel/TutorialButton"), false);
			GUIUtils.setButtonEnabled(transform.FindChild("Camera/AnchorBottomRight/Panel/SkillsButton"), false);
		}

		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);
		if(GlobalConfig.instance.ADEnabled){
			Vector3 startPosition = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition;
			// With ads enabled the back button moves to local y -100, written here as -95 plus -5.
			startPosition = new Vector3(startPosition.x, -95 + (-5), startPosition.z);
			transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition = startPosition;
		}
		_shopButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/ShopButton/label").GetComponent<UILabel>();
		makeRelativeSize(_shopButtonLabel);
		_skillsButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/SkillsButton/label").GetComponent<UILabel>();
		makeRelativeSize(_skillsButtonLabel);
		_tutorialButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/TutorialButton/label").GetComponent<UILabel>();
		makeRelativeSize(_tutorialButtonLabel);
		
		_mapBackground = transform.FindChild("Camera/AnchorCenter/Panel/MapBackground").GetComponent<UITexture>();
		_freeButtonLabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/FreeButton/label").GetComponent<UILabel>();
		makeRelativeSize(_freeButtonLabel);
		
		// Only the first five entries of mapMeshes are used, so the array must hold at least five.
		for(int i = 0; i < 5; i++){
			mapMeshes[i].SetActiveRecursively(false);
		}
		LevelResult[] levels = PlayerProfile.getPlayerProgress().progress;
		// Worlds begin at progress entries 0, 5, 10, 15 and 20, and the highest available one
		// wins. For example, if entry 10 is available but entry 15 is not, world 2 is configured.
		if(levels[20].isAvailable)
			configureMap(4);
		else if(levels[15].isAvailable)
			configureMap(3);
		else if(levels[10].isAvailable)
			configureMap(2); 
		else if(levels[5].isAvailable)
			configureMap(1); 
		else
			configureMap(0);
		
		// The popup is delayed by 0.2 s, and it is skipped while a briefing is still to be shown.
		if(GameplayManager.showNewLocation && GameplayManager.showBrief == false)
			Invoke("showNewMap", 0.2f);
			
		
		build();
		
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);
		ADManager.instance.showFullScreenBanner(true);
	}
	
	private void		configureMap(int world)
	{
		// The loop is inclusive, so world 2 enables meshes 0, 1 and 2 together.
		for(int i = 0; i <= world; i++){
			mapMeshes[i].SetActiveRecursively(true);
		}
		// For world 3 this path is Textures/Maps2/world_background_3_iphone5.
		string mapName = "Textures/Maps2/world_background_" +  world + "_iphone5";
		if(_mapBackground.material.mainTexture == null || _mapBackground.material.mainTexture.name != mapName)
			_mapBackground.material.mainTexture = (Texture2D)Resources.Load(mapName);
	}

	private void		showNewMap()
	{
		PopupManager.instance.showPopup(MainMenu.I._newMap);
	}
	
	private void	build()
	{
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_shopButtonLabel.text = StringsManager.instance.getString("Shop");
		_skillsButtonLabel.text = StringsManager.instance.getString("Skills");
		_tutorialButtonLabel.text = StringsManager.instance.getString("Tutorial");
		_freeButtonLabel.text = StringsManager.instance.getString("Free");
	}
	
	private void	onBack()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		MainMenuEventHandler.instance.showFBButtonActive();
		// Goes back to the main menu state and switches the banner to the small top layout.
		GUIScreensManager.instance.showScreen(ScreenType.None);
		ADManager.instance.showBanner(ADManager.ADShowType.TOP_SMALL);
	}
	
	private void	onShop()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		// Opening the shop from this map turns the tutorial off.
		TutorialManager.instance.setEnabled(false);
		AnalyticsManager.instance.buttonPressedEvent("MapFull. Shop");
		GUIScreensManager.instance.showScreen(ScreenType.Shop);
	}
	
	private void	onSkills()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;

	}

	private void	onTutorial()
	{
		Debug.Log("(int)PlayerProfile.getPlayerProgress().currentMission = " + PlayerProfile.getPlayerProgress().currentMission);
		
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		PopupManager.instance.showPopup(MainMenu.I._tutorialConfirm);
	}
	
	private void	onFree()
	{
		// The network popup appears with no connection or in the editor; otherwise the offerwall
		// opens.
		if(Application.internetReachability == NetworkReachability.NotReachable
		   || Application.isEditor)
			PopupManager.instance.showPopup(PopupManager.instance._networkPopup);
		else
			BANGTapjoyManager.instance.ShowOfferwall();
	}
}
