/*
 * Drives the menus through scripted taps on top of Launch. Each test seeds the PlayerPrefs file
 * through PersistentData before Start, because Start resets the game's statics but keeps that
 * file. It then checks the text that Start and Play return, which is everything the commands wrote
 * to the console, and live objects found with GameObject.Find. Play continues in the same world,
 * so each call picks up on the screen the last one left. Every test ends by requiring
 * EngineHost.exceptions to be zero.
 */
using Xunit;
using UnityEngine;

public class MenuTests {
	/// <summary>
	/// Taps from the main menu into the Normal map; tests append world and mission taps to it.
	/// </summary>
	const string Map = "tap StartButton\ntap PlayButton\ntap ButtonNormal\n";

	// mission statuses, one digit each from mission 0 (0 locked, 1 open, 2 completed with the 1st and 3rd star)
	static void progress(string difficulty, string statuses) {
		// Always 25 entries, and digits past the end of statuses leave missions locked: "22221"
		// completes missions 0 to 3, opens 4 and locks 5 to 24.
		LevelResult[] p = new LevelResult[25];
		for (int i = 0; i < 25; i++) {
			int status = i < statuses.Length ? statuses[i] - '0' : 0;
			// The second flag is always false, so a completed mission gets exactly the first and
			// third star, and statuses 0 and 1 get none.
			p[i] = new LevelResult(status == 2, false, status == 2, 0);
			p[i].status = status;
		}
		// Stored in the prefs file under the difficulty's name ("Normal", "Hard" or "Extreme"), so
		// it must run before the Start that should read it.
		PersistentData.SetPlayerProgressNew(p, difficulty);
	}

	/// <summary>
	/// Sets both tutorial chapter keys, so the tests that call it before Start reach the map, shop
	/// and briefing without the tutorial.
	/// </summary>
	static void tutorialDone() {
		PlayerPrefs.SetInt("bang_tutorial_chapter1", 1);
		PlayerPrefs.SetInt("bang_tutorial_chapter2", 1);
	}

	/// <summary>
	/// Reads which sprite a star or icon shows; fails with an exception if the path finds no
	/// object.
	/// </summary>
	static string sprite(string path) {
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	/// <summary>
	/// A plain new Launch leaves the already-launched flag unset, so this Start is a first launch.
	/// </summary>
	[Fact]
	public void FirstLaunchGoesToTheTutorialBattleWithTheLanguagePopupAndLaterLaunchesOpenTheMenu() {
		Launch launch = new Launch();
		string first = launch.Start("screen");
		Assert.Contains("level: LocationTutorial", first);
		Assert.Contains("popup: popupLanguage", first);
		Assert.True(TutorialManager.instance.enabledNow);
		// Play continues the same launch: OK closes the language popup, and two seconds later the
		// tutorial popup is up.
		Assert.Contains("popup: popupTutorial", launch.Play("tap OkButton\nwait 2\nscreen"));
		// A second Start reuses the prefs file, so opening the menu shows that the first launch
		// was recorded there.
		string later = launch.Start("screen");
		Assert.Contains("level: MainMenu", later);
		Assert.Contains("button: StartButton", later);
		Assert.Equal(0, EngineHost.exceptions);
	}

	/// <summary>
	/// Slot index 1 is not seeded, and the menu shows cannon_02 there.
	/// </summary>
	[Fact]
	public void MenuShowsTheEquippedManowarAndCannonsAndItsButtonsWaitForTheStart() {
		Launch launch = Launch.Later();
		PersistentData.SetManowarName(ManowarTypes.manowar09);
		PersistentData.SetCannonTypeForSlot(GunTypes.cannon_05, 0);
		PersistentData.SetCannonTypeForSlot(GunTypes.cannon_04, 2);
		// Before StartButton is tapped, Play and Settings open nothing.
		Assert.DoesNotContain("popup:", launch.Start("tap PlayButton\ntap SettingsButton\nscreen"));
		// The main-menu pad and the inventory pad must both show the same ship and cannons.
		foreach (ManowarSlotsScript pad in new[] { MainMenu.I.manowar_slots_script, MainMenu.I.manowar_slots_script2 }) {
			Assert.Equal("manowar09little(Clone)", pad.name);
			Assert.Equal("cannon_05_little(Clone)", pad.slot1_target.GetChild(0).name);
			Assert.Equal("cannon_02_little(Clone)", pad.slot2_target.GetChild(0).name);
			Assert.Equal("cannon_04_little(Clone)", pad.slot3_target.GetChild(0).name);
		}
		ResourceManager pads = ResourceManager.I;
		// Each pad stands at its own anchor transform from ResourceManager.
		Assert.Equal(pads.manowar_mainmenu_pad_transform.position, MainMenu.I.manowar_slots_script.transform.position);
		Assert.Equal(pads.manowar_inventory_pad_transform.position, MainMenu.I.manowar_slots_script2.transform.position);
		string started = launch.Play("tap StartButton\ntap PlayButton\nscreen");
		Assert.Contains("popup: popupDifficulty", started);
		Assert.DoesNotContain("button: StartButton", started);
		Assert.Equal(0, EngineHost.exceptions);
	}

	/// <summary>
	/// Normal has missions 0 to 3 done and 4 open; Hard has 0 to 22 done and 23 open.
	/// </summary>
	[Fact]
	public void BackFromBattleTheMenuOpensTheShopBriefingNewWorldAndNewDifficulty() {
		Launch launch = Launch.Later();
		tutorialDone();
		progress("Normal", "22221");
		progress("Hard", new string('2', 23) + "1");
		PersistentData.setHardAvailable();
		// Opens the shop from the pause menu of the World0 Button5 battle.
		string shop = launch.Start(Map + "tap World0\ntap Button5\ntap StartButton\ntap PauseButton\ntap ShopButton\nwait 1\nscreen");
		Assert.Contains("guiScreenShop/", shop);
		launch.Play("tap BackButton\ntap BackButton\ntap World0\ntap Button5\ntap StartButton");
		// The win is raised directly instead of being played out; ButtonNext then leads to a
		// briefing showing the mission_4 text.
		GameGuiEventsHandler.instance.showFinishPopup(true);
		string brief = launch.Play("wait 1\ntap ButtonNext\nwait 1\nscreen");
		Assert.Contains("BriefingText: " + StringsManager.instance.getString("mission_4"), brief);
		// Leaving the briefing and then the map after that win brings the new-map popup with the
		// second world's name.
		string newMap = launch.Play("tap BackButton\ntap BackButton\nwait 1\nscreen");
		Assert.Contains("popup: popupNewMap", newMap);
		Assert.Contains("newMapLabel: " + StringsManager.instance.getString("secondWorldName"), newMap);
		// With five buttons per world, World4 Button4 is mission 23 (20 + 3), the last open one on
		// Hard.
		launch.Play("tap Button\ntap BackButton\ntap PlayButton\ntap ButtonHard\ntap World4\ntap Button4\ntap StartButton");
		GameGuiEventsHandler.instance.showFinishPopup(true);
		string extreme = launch.Play("wait 1\ntap ButtonNext\nwait 1\nscreen");
		Assert.Contains("popup: popupNewDifficulty", extreme);
		Assert.Contains("diffNameLabel: Bang!", extreme);
		// Tapping Button closes the new-difficulty popup, and it does not come back.
		Assert.DoesNotContain("popup: popupNewDifficulty", launch.Play("tap Button\nwait 1\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void SettingsToggleMusicEffectsAndCameraShowOnOffAndAreKept() {
		Launch launch = Launch.Later();
		// On fresh prefs all three toggles read On.
		string on = launch.Start("tap StartButton\ntap SettingsButton\nscreen");
		launch.Play("tap MusicButton\ntap EffectsButton\ntap LanguageButton\ntap BackButton");
		Assert.Equal(0f, AudioListener.volume);
		Assert.DoesNotContain("popup:", launch.Play("screen"));
		// A new launch reads the toggles back from the prefs file, so Off here shows they were
		// kept. The "\n" after On and Off stops a longer value from matching.
		string off = launch.Start("tap StartButton\ntap SettingsButton\nscreen");
		foreach (string toggle in new[] { "MusicButton/value: ", "EffectsButton/value: ", "LanguageButton/label: " }) {
			Assert.Contains(toggle + "On\n", on);
			Assert.Contains(toggle + "Off\n", off);
		}
		Assert.Equal(CameraMode.InstantlyMove, SettingsManager.instance.cameraMode);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void DifficultyOpensTheMapHardAndExtremeOnlyOnceAvailableAndIsKept() {
		Launch launch = Launch.Later();
		// On fresh prefs, taps on Hard and Extreme leave the difficulty popup up, and Icon2 shows
		// its disabled sprite.
		string locked = launch.Start("tap StartButton\ntap PlayButton\ntap ButtonHard\ntap ButtonExtreme\nscreen");
		Assert.Contains("popup: popupDifficulty", locked);
		Assert.Equal("icon_2_disabled", sprite("Panel/Icon2"));
		Assert.Contains("guiScreenMapFull/", launch.Play("tap ButtonNormal\nscreen"));
		PersistentData.setHardAvailable();
		// With only Hard unlocked, Extreme still does nothing and Hard opens the map.
		string hard = launch.Start("tap StartButton\ntap PlayButton\ntap ButtonExtreme\ntap ButtonHard\nscreen");
		Assert.Contains("guiScreenMapFull/", hard);
		Assert.DoesNotContain("popup:", hard);
		// A bare Start brings back the last chosen difficulty from the prefs.
		launch.Start();
		Assert.Equal(Difficulty.Hard, PlayerProfile.currentDifficulty);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void WorldMapOpensRegionsByProgressShowsTheNewWorldOnceAndItsButtonsWork() {
		Launch launch = Launch.Later();
		// Missions 0 to 4 are done and 5 is open: World1 shows, World2 does not.
		progress("Normal", "222221");
		launch.Start("tap StartButton");
		// Set after Start, because Start resets statics to their initial values and would clear
		// it.
		GameplayManager.showNewLocation = true;
		// The new-map popup is up, so the World1 tap does not open the mission details.
		string map = launch.Play("tap PlayButton\ntap ButtonNormal\nwait 1\ntap World1\nscreen");
		Assert.Contains("popup: popupNewMap", map);
		Assert.Contains("Regions/World1\n", map);
		Assert.DoesNotContain("Regions/World2", map);
		Assert.DoesNotContain("guiScreenMapDetails", map);
		launch.Play("tap Button\ntap World1");
		Assert.Equal(1, CompanyManager.currentChapter);
		string again = launch.Play("tap BackButton\nwait 1\nscreen");
		Assert.Contains("guiScreenMapFull/", again);
		Assert.DoesNotContain("popup:", again);
		// The offline command makes FreeButton show the network popup; OK and then Back leave the
		// map.
		Assert.Contains("popup: popupNetworkAvailable", launch.Play("offline\ntap FreeButton\nscreen"));
		Assert.DoesNotContain("guiScreenMap", launch.Play("tap OkButton\ntap BackButton\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void MissionMarkersShowStatusAndStarsLastWorldCountsByDifficultyAndCageTheEnemy() {
		Launch launch = Launch.Later();
		foreach (string difficulty in new[] { "Normal", "Hard", "Extreme" }) {
			// Every difficulty gets the same statuses: 0 completed, 1 open, 2 to 19 locked, 20 to
			// 24 open.
			progress(difficulty, "21" + new string('0', 18) + "11111");
		}
		PersistentData.setHardAvailable();
		PersistentData.setExtremeAvailable();
		// Mission 2 is locked, so Button3 is inactive and the tap reports it.
		Assert.Contains("no active object Button3", launch.Start(Map + "tap World0\ntap Button3"));
		Assert.Equal("star_on", sprite("Button1/star1"));
		Assert.Equal("star_off", sprite("Button1/star2"));
		Assert.NotNull(GameObject.Find("Button2"));
		Assert.Null(GameObject.Find("Button2/star1"));
		// The last world shows three markers on Normal, four on Hard and five on Extreme, although
		// missions 20 to 24 are open on each.
		launch.Play("tap BackButton\ntap World4");
		Assert.NotNull(GameObject.Find("Button3"));
		Assert.Null(GameObject.Find("Button4"));
		launch.Play("tap BackButton\ntap BackButton\ntap PlayButton\ntap ButtonHard\ntap World4");
		Assert.NotNull(GameObject.Find("Button4"));
		Assert.Null(GameObject.Find("Button5"));
		launch.Play("tap BackButton\ntap BackButton\ntap PlayButton\ntap ButtonExtreme\ntap World4\ntap Button5");
		// Button5 of World4 is mission 24 (20 + 4).
		Assert.Equal(24, PlayerProfile.getPlayerProgress().currentMission);
		Assert.NotNull(GameObject.Find("guiScreenCompany(Clone)"));
		// The enemy must stand within 0.2 of the kletka_transform anchor.
		Assert.True(Vector3.Distance(ResourceManager.I.kletka_transform.position, GameObject.Find("twitch(Clone)").transform.position) < 0.2f);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void BriefingShowsTheMissionTextAndPlayLoadsItsLocation() {
		Launch launch = Launch.Later();
		progress("Normal", "222221");
		// World1 Button1 is mission 5 and shows the mission_5 text; Start there loads Location2.
		string brief = launch.Start(Map + "tap World1\ntap Button1\nscreen");
		Assert.Contains("BriefingText: " + StringsManager.instance.getString("mission_5"), brief);
		Assert.Contains("level: Location2", launch.Play("tap StartButton\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void TheFirstMissionStartsFromTheBriefingAndItsBattleRunsAMinute() {
		Launch launch = Launch.Later();
		string battle = launch.Start(Map + "tap World0\ntap Button1\ntap StartButton\nwait 60\nscreen");
		Assert.Contains("level: Location1", battle);
		// A minute of waiting must give a round time above 55, which leaves a margin below 60.
		Assert.True(GameManager.instance.statistic.roundTime > 55);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void ShopDetailsAndInfoShowCannonAndManowarPopups() {
		Launch launch = Launch.Later();
		tutorialDone();
		// Item 9 is priced in rubies, so its popup has no money icon; gold item 2 below has no
		// rubies icon.
		string rubies = launch.Start(Map + "tap ShopButton\ntap item 9\ntap DetailsButton\nscreen");
		foreach (string label in new[] { "titleLabel: Blue Androids", "descLabel: Sends", "healthValue: 480", "armorValue: 83", "damageValue: 114", "cooldownValue: 3.2", "costLabel: 165" }) {
			Assert.Contains(label, rubies);
		}
		Assert.Null(GameObject.Find("Anchor/Panel/moneyIcon"));
		string gold = launch.Play("tap CloseButton\ntap item 2\ntap InfoButton\nscreen");
		Assert.Contains("titleLabel: Swivel Gun", gold);
		Assert.Contains("costLabel: 800", gold);
		Assert.Null(GameObject.Find("Anchor/Panel/rubiesIcon"));
		string manowar = launch.Play("tap CloseButton\ntap ManowarsButton\ntap item 2\ntap DetailsButton\nscreen");
		foreach (string label in new[] { "popup: popupManowarInfo", "titleLabel: Brig Gull", "healthValue: 1300", "armorValue: 32", "costLabel: 600" }) {
			Assert.Contains(label, manowar);
		}
		// Cancel closes the manowar popup without opening another.
		Assert.DoesNotContain("popup:", launch.Play("tap CancelButton\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void CreditsAndMoreGamesWorkAfterTheStartAndOfflineShowTheNetworkPopup() {
		Launch launch = Launch.Later();
		// Before StartButton is tapped, Credits and MoreGames do nothing.
		Assert.DoesNotContain("popup:", launch.Start("tap CreditsButton\ntap MoreGamesButton\nscreen"));
		string credits = launch.Play("tap StartButton\ntap CreditsButton\nscreen");
		Assert.Contains("CreditsText: Ship Battle", credits);
		string store = launch.Play("tap BackButton\ntap MoreGamesButton\nscreen");
		// Online, MoreGames opens the store page, reported as an OpenURL line, and shows no popup.
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", store);
		Assert.DoesNotContain("popup:", store);
		string offline = launch.Play("offline\ntap MoreGamesButton\nscreen");
		Assert.Contains("popup: popupNetworkAvailable", offline);
		Assert.DoesNotContain("OpenURL", offline);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void MapTutorialButtonAsksAndYesStartsTheTutorialBattleNoCloses() {
		Launch launch = Launch.Later();
		tutorialDone();
		// The tutorial button asks first, and its OK button is labelled Yes.
		string ask = launch.Start(Map + "tap TutorialButton\nscreen");
		Assert.Contains("popup: popupTutorialConfirm", ask);
		Assert.Contains("OkButton/label: Yes", ask);
		Assert.DoesNotContain("popup:", launch.Play("tap CancelButton\nscreen"));
		// OK loads the tutorial location with its popup, and the tutorial is enabled.
		string tutorial = launch.Play("tap TutorialButton\ntap OkButton\nwait 3\nscreen");
		Assert.Contains("level: LocationTutorial", tutorial);
		Assert.Contains("popup: popupTutorial", tutorial);
		Assert.True(TutorialManager.instance.enabledNow);
		Assert.Equal(0, EngineHost.exceptions);
	}

	[Fact]
	public void LanguageSwitchInTheFirstBattleChangesTheStringsOnScreenAndIsKept() {
		Launch launch = new Launch();
		// On a first launch, SwitchButton on the language popup chooses LocaleRu and stores it.
		launch.Start("tap SwitchButton");
		Assert.Equal("LocaleRu", PersistentData.getLanguage());
		// The tutorial popup that follows shows its button label in Russian.
		Assert.Contains("popupTutorial/Camera/Anchor/Panel/OkButton/label: В бой!", launch.Play("tap OkButton\nwait 2\nscreen"));
		// A later launch keeps the language, so the map's text appears in Russian.
		Assert.Contains("Назад", launch.Start("tap StartButton\ntap PlayButton\nscreen"));
		Assert.Equal(0, EngineHost.exceptions);
	}
}
