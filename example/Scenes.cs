// The scene builders: create the objects each scene has (found by name, tag or type), set the fields
// a scene would set, and instantiate the views from Resources. No game logic lives here.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes {
	/// <summary>
	/// Returns the Resources asset at path cast to GameObject. The asset is the shared template, so
	/// anything written on it (see manowar) carries into every later instance of that path.
	/// </summary>
	static GameObject load(string path) {
		return (GameObject)Resources.Load(path);
	}

	/// <summary>
	/// The clone is renamed because Unity names instances with a "(Clone)" suffix. Battle finds the
	/// enemy with GameObject.Find("EnemyManowar"), which only matches the exact name.
	/// </summary>
	static GameObject view(string path, string name) {
		GameObject go = Object.Instantiate(load(path));
		go.name = name;
		return go;
	}

	// an inactive object, so its fields are set before Awake; active() wakes it
	static T add<T>(string name, string tag = null) where T : Component {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) {
			go.tag = tag;
		}
		return go.AddComponent<T>();
	}

	/// <summary>
	/// An empty, active object that serves only as a position: point("cameraPoint2", 20, 5, -10)
	/// puts a transform at x 20, y 5, z -10.
	/// </summary>
	static Transform point(string name, float x, float y, float z) {
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// Activates in argument order, so the components wake in that order. Every caller passes its
	/// components only after all their fields are set.
	/// </summary>
	static void active(params Component[] components) {
		foreach (Component c in components) {
			c.gameObject.SetActive(true);
		}
	}

	// what every scene has: the config with the balance and the campaign (kept across loads), the
	// managers, the camera and the ambient music
	static void common() {
		// The config is made only when no GlobalConfig exists yet, so loading a scene again reuses
		// the kept one instead of making a second.
		if (Object.FindObjectOfType(typeof(GlobalConfig)) == null) {
			view("Config", "Config");
		}
		PopupManager popups = add<PopupManager>("PopupManager");
		popups._networkPopup = load("Popups/popupNetworkAvailable");
		PurchaseManager purchases = add<PurchaseManager>("PurchaseManager");
		purchases._purchaseResult = load("Popups/popupPurchaseResult");
		purchases._purchaseProcess = load("Popups/popupWaiting");
		AudioSource music = add<AudioSource>("AmbientMusicGO");
		// IgnoreVolume sits on the music's own object, so it wakes together with the AudioSource
		// in the active() call below.
		music.gameObject.AddComponent<IgnoreVolume>();
		active(popups, purchases, add<SoundFactory>("SoundFactory"), add<SettingsManager>("SettingsManager"),
			add<ADManager>("ADManager"), add<BANGTapjoyManager>("BANGTapjoyManager"),
			music, add<LocalizationHelper>("LocalizationHelper"));
	}

	public static void MainMenu() {
		common();
		CameraDummyManager dummies = add<CameraDummyManager>("CameraDummyManager");
		// There is one point per CameraScreenType value 0 to 3, spaced 10 apart along x. For i = 2
		// the camera sits at (20, 5, -10) and looks at (20, 0, 0). If the enum defines fewer than
		// four values, the cast still succeeds and ToString gives the number's digits as the name.
		dummies.points = new CameraPoint[4];
		for (int i = 0; i < 4; i++) {
			dummies.points[i] = new CameraPoint { name = ((CameraScreenType)i).ToString(), type = (CameraScreenType)i,
				point_transform = point("cameraPoint" + i, i * 10, 5, -10), target_transform = point("cameraTarget" + i, i * 10, 0, 0) };
		}
		// It is tagged MainCamera so that Camera.main, which searches by that tag, returns it.
		Camera camera = add<Camera>("MainCamera", "MainCamera");
		camera.gameObject.AddComponent<CameraMover>();

		GUIScreensManager screens = add<GUIScreensManager>("GUIScreensManager");
		screens._guiScreenMap = load("Screens/guiScreenMapFull");
		screens._guiScreenMapDetail = load("Screens/guiScreenMapDetails");
		screens._guiScreenCompany = load("Screens/guiScreenCompany");
		screens._guiScreenShopCustom = load("Screens/guiScreenShop");

		MainMenu menu = add<MainMenu>("MainMenu");
		menu._cannonInfo = load("Popups/popupCannonInfo");
		menu._settingsPopup = load("Popups/popupSettingsMenu");
		menu._diffPopup = load("Popups/popupDifficulty");
		menu._manowarInfo = load("Popups/popupManowarInfo");
		menu._creditsPopup = load("Popups/popupCredits");
		menu._bankPopup = load("Popups/popupBank");
		menu._newMap = load("Popups/popupNewMap");
		menu._newDifficulty = load("Popups/popupNewDifficulty");
		menu._tutorialConfirm = load("Popups/popupTutorialConfirm");
		menu._tutorialComplete = load("Popups/popupTutorialComplete");

		ResourceManager resources = add<ResourceManager>("ResourceManager");
		resources.kletka_transform = point("kletka", -3.4f, 0.6f, -1f);
		resources.manowar_inventory_pad_transform = point("inventoryPad", 0, 0, 5);
		resources.manowar_mainmenu_pad_transform = point("mainmenuPad", 0, 0, 0);

		MainMenuEventHandler handler = add<MainMenuEventHandler>("MainMenuEventHandler");
		handler._fbButton = new GameObject("FacebookButton");
		// Its UIButtonMessage sends onStart to the handler's object on click, with the button
		// object as the argument.
		handler._startButton = button("StartButton", handler.gameObject, "onStart");

		// MoreGamesButton opens no screen (GUIScreen.None) and has goToItunes set instead.
		active(dummies, camera, screens, menu, resources, handler,
			menuButton("PlayButton", GUIScreen.ChangeDiff), menuButton("SettingsButton", GUIScreen.Settings),
			menuButton("CreditsButton", GUIScreen.Credits), menuButton("MoreGamesButton", GUIScreen.None, true));
		view("HUD/TutorialGui", "TutorialGui");
	}

	/// <summary>
	/// The BoxCollider gives the tap something to hit. The default OnClick trigger of
	/// UIButtonMessage then sends functionName to target.
	/// </summary>
	static GameObject button(string name, GameObject target, string functionName) {
		GameObject go = new GameObject(name);
		go.AddComponent<BoxCollider>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return go;
	}

	/// <summary>
	/// Left inactive like every add() result; MainMenu activates it in its active() call.
	/// </summary>
	static PostSignMenuButtonB menuButton(string name, GUIScreen screen, bool goToItunes = false) {
		PostSignMenuButtonB b = add<PostSignMenuButtonB>(name);
		b.gameObject.AddComponent<BoxCollider>();
		b.target_screen = screen;
		b.goToItunes = goToItunes;
		return b;
	}

	// any battle location: the player's equipped manowar against the mission's enemy
	public static void Battle() {
		common();
		Camera camera = add<Camera>("MainCamera", "MainCamera");
		active(camera, add<BoxCollider>("Water", "Water"), add<BoxCollider>("Ground", "Location1-2"), add<LocationManager>("LocationManager"));

		// The tutorial always plays mission 0; otherwise the saved progress picks the mission.
		int mission = TutorialManager.instance.enabledNow ? 0 : PlayerProfile.getPlayerProgress().currentMission;
		// There are five missions per chapter: mission 7 gives chapters[1].missions[2].
		EnemyTypes enemy = CompanyManager.instance.chapters[mission / 5].missions[mission % 5].enemyType;
		// Both manowars must exist before the GUI setup below, which looks up EnemyManowar's
		// firefallDummy child.
		manowar("PlayerManowar", PlayerProfile.inventory.manowar);
		// The enemy type's name gets a capital first letter and a manowar prefix, so an enemy abc
		// maps to manowarAbc. Enum.Parse throws ArgumentException when ManowarTypes has no such
		// member.
		manowar("EnemyManowar", (ManowarTypes)Enum.Parse(typeof(ManowarTypes), "manowar" + char.ToUpper(enemy.ToString()[0]) + enemy.ToString().Substring(1)));

		INGameGUI gui = add<INGameGUI>("InGameGuiGO");
		gui.firefallParticle = load("Prefabs/effects/firefallParticle");
		gui.firefallParticleDummy = GameObject.Find("EnemyManowar").transform.FindChild("firefallDummy");
		gui.icePrefab = load("Prefabs/bonuses/ice");
		// Unlike add(), view() instances are active at once, so these effect objects exist before
		// the GUI that holds them wakes.
		gui.lighting = view("Prefabs/scene/lighting", "lighting");
		gui.honeyBonus = view("Prefabs/scene/honeyBonus", "honeyBonus");
		gui.afterShot36 = view("Prefabs/scene/afterShot36", "afterShot36");
		gui.afterShot37 = view("Prefabs/scene/afterShot37", "afterShot37");
		gui.afterShot43 = view("Prefabs/scene/afterShot43", "afterShot43");
		gui.androidsBlue = view("Prefabs/scene/androidsBlue", "androidsBlue");
		gui.androidsRed = view("Prefabs/scene/androidsRed", "androidsRed");
		// ExplodeManager shares the GUI's inactive object, so it wakes with gui at the active()
		// call below.
		ExplodeManager explode = gui.gameObject.AddComponent<ExplodeManager>();
		explode.ManowarExplode = load("Prefabs/effects/manowarExplode");
		explode.ManowarExplodeLittle = load("Prefabs/effects/manowarExplodeLittle");
		explode.ManowarExplodeEnemy = load("Prefabs/effects/manowarExplodeEnemy");
		explode.ManowarExplodeLittleEnemy = load("Prefabs/effects/manowarExplodeLittleEnemy");
		explode.WaterExplode = load("Prefabs/effects/waterExplode");
		explode.WaterExplodeLitte = load("Prefabs/effects/waterExplodeLittle");
		explode.GroundExplode = load("Prefabs/effects/groundExplode");
		explode.GroundExplodeLittle = load("Prefabs/effects/groundExplodeLittle");
		explode.ManowarDeadExplode = load("Prefabs/effects/manowarDeadExplode");
		explode.explodeMaterial = new Material();
		explode.explodeDetailsMaterial = new Material();
		explode.explodeMaterialEnemy = new Material();
		explode.explodeDetailsMaterialEnemy = new Material();

		BonusSpawner bonuses = add<BonusSpawner>("BonusSpawner");
		bonuses.bonusPers = load("Prefabs/bonuses/parashut");
		CharacterSpawner characters = add<CharacterSpawner>("CharacterSpawnerGO");
		// The chapter (mission / 5) picks one of five character prefabs, so the mission index must
		// lie in 0 to 24.
		characters.character = load("Prefabs/bonusCharacters/" + new[] { "fish", "frog", "rabbit", "bee", "spider" }[mission / 5]);
		active(gui, bonuses, characters);
		view("Prefabs/scene/firefall", "firefall");
		view("HUD/GameGui", "GameGui");
		view("HUD/TutorialGui", "TutorialGui");
	}

	static void manowar(string name, ManowarTypes type) {
		GameObject template = load("Prefabs/scene/" + name);
		// The type is written on the loaded template before view() copies it, so the new instance
		// has the type from creation rather than after it wakes.
		template.GetComponent<ManowarHelper>().manowarType = type;
		view("Prefabs/scene/" + name, name);
	}
}
