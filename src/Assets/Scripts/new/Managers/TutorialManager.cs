using UnityEngine;

// The tutorial's state across scenes: chapter 1 is the battle in LocationTutorial, chapter 2 the armory
// in the main menu's shop. Created on demand and kept alive through level loads. The hints of the
// current scene are drawn by its TutorialGuiHelper.
public class TutorialManager : MonoBehaviour {

	public const string TUTORIAL_LOCATION = "LocationTutorial";

	static string first_chapter_key = "bang_tutorial_chapter1";
	static string second_chapter_key = "bang_tutorial_chapter2";

	// the enemy starts with half of its health when the tutorial battle is tried again
	public static bool isAfterRestart;

	private static TutorialManager _inctance = null;
	public static TutorialManager instance {
		get {
			if (_inctance == null) {
				_inctance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
				if (_inctance == null) {
					GameObject go = new GameObject("TutorialManager");
					_inctance = go.AddComponent<TutorialManager>();
				}
				DontDestroyOnLoad(_inctance.gameObject);
				_inctance.load();
			}
			return _inctance;
		}
	}

	private TutorialStage _stage;
	private bool _enabledNow;
	private TutorialGuiHelper _guiHelper;
	private bool _loaded;

	void Awake () {
		if (_inctance != null && _inctance != this) {
			Destroy(gameObject);
			return;
		}
		_inctance = this;
		DontDestroyOnLoad(gameObject);
		load();
	}

	private void load() {
		if (_loaded) {
			return;
		}
		_loaded = true;
		// until both chapters are played (or skipped) the tutorial goes on, also after a relaunch
		_enabledNow = !isCompleted;
		_stage = isCompleted ? TutorialStage.FINISH_STAGE : TutorialStage.INITIAL_STAGE;
	}

	// the tutorial runs in its own battle and in the menu; any other battle is normal play
	public bool enabledNow {
		get { return _enabledNow && !(isBattleScene && Application.loadedLevelName != TUTORIAL_LOCATION); }
		set { _enabledNow = value; }
	}

	// Bullet, BonusPers, BonusSpawner and PlayerBevaviour compare the stage without asking enabledNow:
	// outside the tutorial a battle sees FINISH_STAGE (>= AFTER_BONUS_STAGE: hull and cannon damage for
	// both sides, no SHOT_STAGE / BONUS_CHARACTER_STAGE / USE_BONUS_STAGE special cases).
	public TutorialStage currentStage {
		get {
			if (isBattleScene && !enabledNow) {
				return TutorialStage.FINISH_STAGE;
			}
			return _stage;
		}
	}

	public bool firstTutorialChapterCompleted {
		get { return PlayerPrefs.HasKey(first_chapter_key) && PlayerPrefs.GetInt(first_chapter_key) == 1; }
		set { PlayerPrefs.SetInt(first_chapter_key, value ? 1 : 0); }
	}

	public bool secondTutorialChapterCompleted {
		get { return PlayerPrefs.HasKey(second_chapter_key) && PlayerPrefs.GetInt(second_chapter_key) == 1; }
		set { PlayerPrefs.SetInt(second_chapter_key, value ? 1 : 0); }
	}

	public bool isCompleted {
		get { return firstTutorialChapterCompleted && secondTutorialChapterCompleted; }
	}

	public void setStage(TutorialStage stage) {
		_stage = stage;
		CancelInvoke("startBonusCharacterStage");
		Logger.Log("Tutorial stage - " + stage.ToString());

		if (guiHelper != null) {
			guiHelper.setStage(stage);
		}
	}

	// shows or hides the current hint (and pauses the battle while a hint waits, as the helper does)
	public void setEnabled(bool enabled) {
		if (guiHelper != null) {
			guiHelper.setEnabled(enabled);
		}
		else {
			GameplayManager.isPaused = enabled;
		}

		// the repaired cannon closes the repair stage: next the bonus character comes down
		if (!enabled && enabledNow && _stage == TutorialStage.REPAIR_STAGE && isBattleScene) {
			Invoke("startBonusCharacterStage", 1.0f);
		}
	}

	private void startBonusCharacterStage() {
		if (!enabledNow || _stage != TutorialStage.REPAIR_STAGE) {
			return;
		}
		setStage(TutorialStage.BONUS_CHARACTER_STAGE);

		BonusSpawner spawner = FindObjectOfType(typeof(BonusSpawner)) as BonusSpawner;
		if (spawner != null) {
			spawner.spawn();
		}
	}

	private TutorialGuiHelper guiHelper {
		get {
			if (_guiHelper == null) {
				_guiHelper = FindObjectOfType(typeof(TutorialGuiHelper)) as TutorialGuiHelper;
			}
			return _guiHelper;
		}
	}

	private static bool isBattleScene {
		get {
			string level = Application.loadedLevelName;
			return !string.IsNullOrEmpty(level) && !level.Contains("Menu");
		}
	}
}
