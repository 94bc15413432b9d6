/*
 * Shows one chapter's map with up to five mission markers and opens the briefing for the mission
 * the player picks. Awake reads the chapter from CompanyManager.currentChapter and loads the
 * matching map texture. It decides from the difficulty how many missions the chapter holds, then
 * calls initMarkers, which places each marker from the chapters array and styles it from the saved
 * progress entry at chapter * 5 + slot. Marker presses and loadMission use the same flat
 * numbering: they store the mission as current, switch to the Company screen and pass the
 * mission's enemy type on. Most handlers do nothing until PostSignMenuButtonB.isStarted is true.
 */
using UnityEngine;

public class guiScreenMapDetails : guiScreenBase {

	/// <summary>
	/// Supplies the marker positions for initMarkers, indexed by chapter and then slot 0 to 4.
	/// loadMission reads enemy types from CompanyManager.instance.chapters instead of this array.
	/// </summary>
	public CompanyManager.Chapter[] chapters;

	private GameObject _button1;
	private GameObject _button2;
	private GameObject _button3;
	private GameObject _button4;
	private GameObject _button5;

	private UILabel _backButtonLabel;
	private UILabel _shopButtonLabel;
	private UILabel _skillsButtonLabel;
	private UILabel _tutorialButtonLabel;
	private UILabel _freeButtonLabel;

	private UITexture _mapBackground;
	
	public static guiScreenMapDetails instance;
	
	private int _currentChapter;
	/// <summary>
	/// Number of missions shown for this chapter, from 3 to 5. Marker 4 appears only when the value
	/// is above 3, and marker 5 only when it is above 4.
	/// </summary>
	private int _levelInChapter;

	private void	Awake()                                               
	{
		init();
		instance = this;
		_button1 = transform.FindChild("Camera/AnchorCenter/Panel/Button1").gameObject;
		_button2 = transform.FindChild("Camera/AnchorCenter/Panel/Button2").gameObject;
		_button3 = transform.FindChild("Camera/AnchorCenter/Panel/Button3").gameObject;
		_button4 = transform.FindChild("Camera/AnchorCenter/Panel/Button4").gameObject;
		_button5 = transform.FindChild("Camera/AnchorCenter/Panel/Button5").gameObject;
		_backButtonLabel = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton/label").GetComponent<UILabel>();
		makeRelativeSize(_backButtonLabel);
		if(GlobalConfig.instance.ADEnabled){
			Vector3 startPosition = transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition;
			// With ads enabled the back button moves to local y -100, keeping its x and z.
			startPosition = new Vector3(startPosition.x, -100, startPosition.z);
			transform.FindChild("Camera/AnchorTopLeft/Panel/BackButton").transform.localPosition = startPosition;
		}
		_shopButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/ShopButton/label").GetComponent<UILabel>();
		makeRelativeSize(_shopButtonLabel);
		_skillsButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/SkillsButton/label").GetComponent<UILabel>();
		makeRelativeSize(_skillsButtonLabel);
		_tutorialButtonLabel = transform.FindChild("Camera/AnchorBottomRight/Panel/TutorialButton/label").GetComponent<UILabel>();
		makeRelativeSize(_tutorialButtonLabel);
		_freeButtonLabel = transform.FindChild("Camera/AnchorBottomLeft/Panel/FreeButton/label").GetComponent<UILabel>();
		makeRelativeSize(_freeButtonLabel);
		
		_currentChapter = CompanyManager.currentChapter;
		_mapBackground = transform.FindChild("Camera/AnchorCenter/Panel/MapBackground").GetComponent<UITexture>();
		// Texture names count from 1, so chapter index 0 loads map1.
		string mapTexturePath = "Textures/Maps/map" + (_currentChapter+1);
		_mapBackground.material.mainTexture = (Texture2D)Resources.Load(mapTexturePath);
		// Only chapter index 4 can be shorter: it has 3 missions on Normal and 4 on Hard. Every
		// other case keeps 5.
		_levelInChapter = 5;
		if(PlayerProfile.currentDifficulty == Difficulty.Normal
		   && _currentChapter == 4){
			_levelInChapter = 3;
		}else if(PlayerProfile.currentDifficulty == Difficulty.Hard 
		         && _currentChapter == 4){
			_levelInChapter = 4;
		}
		
		initMarkers();		
		build();

		ADManager.instance.showBanner(ADManager.ADShowType.TOP_RIGHT);
	}

	private void	build()
	{
		_backButtonLabel.text = StringsManager.instance.getString("Back");
		_shopButtonLabel.text = StringsManager.instance.getString("Shop");
		_skillsButtonLabel.text = StringsManager.instance.getString("Skills");
		_tutorialButtonLabel.text = StringsManager.instance.getString("Tutorial");
		_freeButtonLabel.text = StringsManager.instance.getString("Free");
	}
	
	private void	initMarkers()
	{
		// Progress is one flat array with five entries per chapter, so chapter 2, slot 0 reads
		// entry 10. The first three markers are always set up; the last two depend on
		// _levelInChapter.
		LevelResult result = PlayerProfile.getPlayerProgress().progress[0 + _currentChapter * 5];
		initButton(_button1, chapters[_currentChapter].missions[0].iconPosition, result);
		result = PlayerProfile.getPlayerProgress().progress[1 + _currentChapter * 5];
		initButton(_button2, chapters[_currentChapter].missions[1].iconPosition, result);
		result = PlayerProfile.getPlayerProgress().progress[2 + _currentChapter * 5];
		initButton(_button3, chapters[_currentChapter].missions[2].iconPosition, result);
		if(_levelInChapter > 3){
			result = PlayerProfile.getPlayerProgress().progress[3 + _currentChapter * 5];
			initButton(_button4, chapters[_currentChapter].missions[3].iconPosition, result);
		}else{
			_button4.SetActiveRecursively(false);
		}
		if(_levelInChapter > 4){
			result = PlayerProfile.getPlayerProgress().progress[4 + _currentChapter * 5];
			initButton(_button5, chapters[_currentChapter].missions[4].iconPosition, result);
		}else{
			_button5.SetActiveRecursively(false);
		}
	}

	private void	initButton(GameObject button, Vector3 position, LevelResult result)
	{
		button.transform.localPosition = position + new Vector3(0,0,-10);
		// An open mission shows no stars, and its marker gets a scale tween that ping-pongs
		// between 1x and 1.5x with a duration of 0.7 s.
		if(result.status == (int)MissionStatus.Open){
			button.transform.FindChild("starBack").gameObject.active = false;
			button.transform.FindChild("star1").gameObject.active = false;
			button.transform.FindChild("star2").gameObject.active = false;
			button.transform.FindChild("star3").gameObject.active = false;
			TweenScale tweenScale = button.AddComponent<TweenScale>();
			tweenScale.duration = 0.7f;
			tweenScale.from = new Vector3(1f, 1f, 1f);
			tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
			tweenScale.style = UITweener.Style.PingPong;
		}else if(result.status == (int)MissionStatus.Closed){
			button.SetActiveRecursively(false);
		}else if(result.status == (int)MissionStatus.Completed){
			// For a completed mission each flag is checked on its own. A zero accuracy, quick or
			// broken flag dims star1, star2 or star3 in turn, so any combination of stars can stay
			// lit.
			if(result.accuracyStar == 0){
				button.transform.FindChild("star1").GetComponent<UISprite>().spriteName = "star_off";
			}
			if(result.quickStar == 0){
				button.transform.FindChild("star2").GetComponent<UISprite>().spriteName = "star_off";
			}
			if(result.brockenStar == 0){
				button.transform.FindChild("star3").GetComponent<UISprite>().spriteName = "star_off";
			}
		}
	}
	
	private void	onBack()
	{
		// Ignores presses until PostSignMenuButtonB.isStarted is set; the other guarded handlers
		// below work the same way.
		if(!PostSignMenuButtonB.isStarted)
		   return;
	   
		GUIScreensManager.instance.showScreen(ScreenType.FullMap);
	}
	
	private void	onShop()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		AnalyticsManager.instance.buttonPressedEvent("MapDetails. Shop");
		GUIScreensManager.instance.showScreen(ScreenType.Shop);
	}
	
	private void	onSkills()
	{
	}

	private void	onSelect1()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		loadMission(_currentChapter * 5 + 0);
	}

	private void	onSelect2()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		loadMission(_currentChapter * 5 + 1);
	}

	private void	onSelect3()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		loadMission(_currentChapter * 5 + 2);
	}

	private void	onSelect4()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		loadMission(_currentChapter * 5 + 3);
	}

	private void	onSelect5()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;
		
		loadMission(_currentChapter * 5 + 4);
	}
	
	/// <summary>
	/// Takes the flat mission number, which is chapter * 5 + slot.
	/// </summary>
	public void	loadMission(int selectedMission, float delay = 0f) 
	{
		AnalyticsManager.instance.buttonPressedEvent("Mission " + selectedMission + " ");
		Logger.Log("Select mission " + selectedMission);
		// Runs before showScreen(Company); that screen picks its briefing from the player's
		// currentMission.
		PlayerProfile.getPlayerProgress().setCurrentLocation(selectedMission);
		GUIScreensManager.instance.showScreen(ScreenType.Company);
		// This is the same split the markers use: mission 23 gives chapter 4, slot 3.
		int cindex = selectedMission / 5;
		int mIndex = selectedMission - cindex * 5;
		EnemyTypes eType = CompanyManager.instance.chapters[cindex].missions[mIndex].enemyType;
		ResourceManager.I.PlaceEnemyInKletka(eType);
	}
	
	private void	onTutorial()
	{
		if(!PostSignMenuButtonB.isStarted)
		   return;

		PopupManager.instance.showPopup(MainMenu.I._tutorialConfirm);
	}
	
	private void	onFree()
	{
		// The network popup appears when there is no connection and also whenever the game runs in
		// the editor. The offerwall opens only outside the editor when some network is reachable.
		if(Application.internetReachability == NetworkReachability.NotReachable
		   || Application.isEditor)
			PopupManager.instance.showPopup(PopupManager.instance._networkPopup);
		else
			BANGTapjoyManager.instance.ShowOfferwall();
	}
}
