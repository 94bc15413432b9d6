using UnityEngine;

// The battle's round: its statistic, start, pause/resume (with the player's cannons' reload and
// repair timers) and restart. One per battle scene; made on demand if the scene has none.
public class GameManager : MonoBehaviour {

	private static GameManager _inctance = null;
	public static GameManager instance {
		get {
			if (_inctance == null) {
				_inctance = FindObjectOfType(typeof(GameManager)) as GameManager;
				if (_inctance == null) {
					GameObject go = new GameObject("GameManager");
					_inctance = go.AddComponent<GameManager>();
				}
			}
			return _inctance;
		}
	}

	private RoundStats _statistic = new RoundStats();
	public RoundStats statistic {
		get { return _statistic; }
	}

	private bool _started;
	private bool _timersPaused;
	private HealthController _playerHealth, _enemyHealth;

	void Update () {
		if (_started && !GameplayManager.isPaused && !roundFinished) {
			_statistic.roundTime += Time.deltaTime;
		}
	}

	public void startLevel() {
		_statistic = new RoundStats();
		_started = true;
		_timersPaused = false;
		GameplayManager.isGame = true;
		GameplayManager.isPaused = false;
		Logger.Log("Level started: " + Application.loadedLevelName);

		// the tutorial's first shot is made from the first cannon
		if (TutorialManager.instance.enabledNow && player != null && player.weapons != null && player.weapons.Length > 0) {
			player.onFirstCannon();
		}
	}

	public void pause() {
		GameplayManager.isPaused = true;
		if (_timersPaused) {
			return;
		}
		_timersPaused = true;
		forEachCannon(true);
	}

	public void resume() {
		if (roundFinished) {
			return;
		}
		GameplayManager.isPaused = false;
		if (!_timersPaused) {
			return;
		}
		_timersPaused = false;
		forEachCannon(false);
	}

	public void restart() {
		GameplayManager.isRestart = true;
		GameplayManager.isPaused = true;
		Application.LoadLevel(Application.loadedLevelName);
	}

	// pauses (or continues) each player cannon's timer: the reload of a reloading one, the repair of a repairing one
	private void forEachCannon(bool pauseTimers) {
		if (player == null || player.weapons == null || GameGuiEventsHandler.instance == null) {
			return;
		}
		for (int i = 0; i < player.weapons.Length && i < 3; i++) {
			Cannon cannon = player.weapons[i];
			if (cannon == null || !cannon.isActive) {
				continue;
			}
			CannonState state = cannonState(i);
			if (state == CannonState.ReloadState) {
				if (pauseTimers) {
					cannon.pauseReload();
				} else {
					cannon.continueReload();
				}
			}
			else if (state == CannonState.RepairState) {
				if (pauseTimers) {
					cannon.pauseRepair();
				} else {
					cannon.continueRepair();
				}
			}
		}
	}

	private CannonState cannonState(int index) {
		GameGuiEventsHandler hud = GameGuiEventsHandler.instance;
		CannonButtonHUD button = index == 0 ? hud._cannonButton1 : (index == 1 ? hud._cannonButton2 : hud._cannonButton3);
		return button != null ? button.currentState : CannonState.NormalState;
	}

	private PlayerBevaviour player {
		get {
			GameObject go = GameObject.Find("PlayerManowar");
			return go != null ? go.GetComponent<PlayerBevaviour>() : null;
		}
	}

	// a manowar sunk: the clock stops and nothing resumes the round
	private bool roundFinished {
		get {
			if (_playerHealth == null && GameObject.Find("PlayerManowar") != null) {
				_playerHealth = GameObject.Find("PlayerManowar").GetComponent<HealthController>();
			}
			if (_enemyHealth == null && GameObject.Find("EnemyManowar") != null) {
				_enemyHealth = GameObject.Find("EnemyManowar").GetComponent<HealthController>();
			}
			return (_playerHealth != null && _playerHealth.maxHealth > 0 && _playerHealth.curHealth <= 0)
				|| (_enemyHealth != null && _enemyHealth.maxHealth > 0 && _enemyHealth.curHealth <= 0);
		}
	}
}
