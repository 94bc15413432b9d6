/*
 * Runs an enemy's turn loop. Start loads three mission-dependent cannons, armor and health. Once
 * activatePers has set isActive, Update picks the first cannon that is ready and not dead. If the
 * character already stands at that cannon, it fires through shotSingleplayer. Otherwise Update
 * asks PathNavigator2 to walk there, and the navigator calls shotSingleplayer one second after
 * arrival. Each shot clears isActive and re-arms it 2 to 2.5 seconds later through Invoke; makeIce
 * and dead pass ice hits and death on to the cannons and the in-game GUI.
 */
using UnityEngine;

public class EnemyBevaviour : MonoBehaviour
{
    public Animation manowarAnim;
    public GameObject characterTarget;
    public Cannon[] weapons;
    public int currentWeapon;
    public int randomRange;
    private Quaternion weapon1Rotation;
    private Quaternion weapon2Rotation;
    private Quaternion weapon3Rotation;
    public PathNavigator2 externalNavigator;
    private HealthController _healthController;
	/// <summary>
	/// These are static, so every instance shares helper and manowarType, and the last enemy to run
	/// Awake sets them for all.
	/// </summary>
	public static ManowarHelper helper;
	public static string manowarType;
	private bool isActive;
	public float powerMin = 13f;
	public float powerMax = 24f;

	private void Awake ()
	{
		this._healthController = base.gameObject.GetComponent<HealthController>();
		helper = base.gameObject.GetComponent<ManowarHelper>();
		manowarType = helper.manowarType.ToString();
	}
	
	private void Start ()
	{
		this.currentWeapon = 0;

		// In the tutorial the mission is forced to 0, so Balance supplies the cannons, armor and
		// health for mission index 0.
		int mission = PlayerProfile.getPlayerProgress().currentMission;
		if (TutorialManager.instance.enabledNow)
		{
			mission = 0;
		}

        //Load weapon name
		string c1 = Balance.instance.getEnemyCannon1(mission);
		string c2 = Balance.instance.getEnemyCannon2(mission);
		string c3 = Balance.instance.getEnemyCannon3(mission);
		// Slot order matters: weapon i pairs with cannon{i+1}Dummy and with navigator position i,
		// and Update relies on that pairing.
		this.weapons = new Cannon[3];
		this.weapons[0] = new Cannon(c1, helper.cannon1Dummy, false, 0);
		this.weapons[1] = new Cannon(c2, helper.cannon2Dummy, false, 1);
		this.weapons[2] = new Cannon(c3, helper.cannon3Dummy, false, 2);
		this._healthController.isPlayer = false;
		this._healthController.armor = Balance.instance.getEnemyManowarArmor(mission);
		this._healthController.maxHealth = Balance.instance.getEnemyManowarHealth(mission);
		if (TutorialManager.isAfterRestart)
		{
			// After a tutorial restart the enemy starts at half health, truncated: a maximum of
			// 301 gives (int)150.5 = 150.
			this._healthController.curHealth = (int)(Balance.instance.getEnemyManowarHealth(mission) * 0.5f);
		} else
		{
			this._healthController.curHealth = Balance.instance.getEnemyManowarHealth(mission);
		}
		GameGuiEventsHandler.instance.initEnemyHealthBar(this._healthController.maxHealth);
		GameGuiEventsHandler.instance.updateEnemyHealthBar(this._healthController.curHealth, this._healthController.maxHealth, false);
		// The enemy stays idle for 4.5 seconds before Update may act.
		base.Invoke("activatePers", 4.5f);
	}
	
	private void Update ()
	{
		if (!GameplayManager.isPaused && !this.externalNavigator.isMoving() && this.isActive) {
			// index encodes a walk as from*10+to with 1-based cannon numbers, the form
			// PathNavigator2.startMove expects. Standing at position 1 (the second cannon) with
			// weapon 0 ready gives 21, the way2_1 path.
			int index = -1;
			// Cannons are tried in order 0, 1, 2, so a ready lower-index cannon wins even when a
			// higher one is where the character stands.
			if (this.weapons [0].spawner.isReady && !this.weapons [0].isDead) {
				if (this.externalNavigator.currentPlayerPosition == 0) {
					this.currentWeapon = 0;
					this.characterTarget.GetComponent<Animation> ().Play ("charge");
					this.shotSingleplayer ();
				} else if (this.externalNavigator.currentPlayerPosition == 1) {
					this.currentWeapon = 0;
					index = 21;
				} else if (this.externalNavigator.currentPlayerPosition == 2) {
					this.currentWeapon = 0;
					index = 31;
				}
			} else if (this.weapons [1].spawner.isReady && !this.weapons [1].isDead) {
				if (this.externalNavigator.currentPlayerPosition == 0) {
					this.currentWeapon = 1;
					index = 12;
				} else if (this.externalNavigator.currentPlayerPosition == 1) {
					this.currentWeapon = 1;
					this.characterTarget.GetComponent<Animation> ().Play ("charge");
					this.shotSingleplayer ();
				} else if (this.externalNavigator.currentPlayerPosition == 2) {
					this.currentWeapon = 1;
					index = 32;
				}
			} else if (this.weapons [2].spawner.isReady && !this.weapons [2].isDead) {
				if (this.externalNavigator.currentPlayerPosition == 0) {
					this.currentWeapon = 2;
					index = 13;
				} else if (this.externalNavigator.currentPlayerPosition == 1) {
					this.currentWeapon = 2;
					index = 23;
				} else if (this.externalNavigator.currentPlayerPosition == 2) {
					this.currentWeapon = 2;
					this.characterTarget.GetComponent<Animation> ().Play ("charge");
					this.shotSingleplayer ();
				}
			}
			// Starting a walk clears isActive; the navigator later invokes shotSingleplayer, which
			// schedules activatePers again.
			if (index != -1) {
				this.isActive = false;
				this.externalNavigator.startMove (index);
			}
		}
	}
	
	/// <summary>
	/// Fires the cannon at currentWeapon with a random power between powerMin and powerMax. Whether
	/// or not it fired, the character returns to idle and activatePers is scheduled, so a dead
	/// cannon or a pause still re-arms the loop.
	/// </summary>
	public void shotSingleplayer ()
	{
		if (!this.weapons [this.currentWeapon].isDead && !GameplayManager.isPaused) {
			isActive = false;			
			this.weapons [this.currentWeapon].resetRotate ();
			float power = UnityEngine.Random.Range(this.powerMin, this.powerMax);
			this.weapons [this.currentWeapon].shot(power);
		}
		this.characterTarget.GetComponent<Animation> ().Play ("idle");
		float time = UnityEngine.Random.Range (2f, 2.5f);
		base.Invoke ("activatePers", time);
	}
	
	private void activatePers ()
	{
		this.isActive = true;
	}
	
	public void makeIce (Vector3 pos)
	{
		// -1 means all three cannons are dead, so no ice is placed.
		int nearestWeaponIndex = this.getNearestWeaponIndex (pos);
		if (nearestWeaponIndex == -1) {
			return;
		}
		if (!this.weapons [nearestWeaponIndex].isDead) {
			// Reads the ManowarHelper on this object rather than the shared static helper.
			ManowarHelper manowarHelper = base.gameObject.GetComponent<ManowarHelper> ();
			Transform cannonDummy = manowarHelper.cannon1Dummy;
			if (nearestWeaponIndex == 0) {
				cannonDummy = manowarHelper.cannon1Dummy;
			} else if (nearestWeaponIndex == 1) {
				cannonDummy = manowarHelper.cannon2Dummy;
			} else if (nearestWeaponIndex == 2) {
				cannonDummy = manowarHelper.cannon3Dummy;
			}
			GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().placeIce (cannonDummy);
			this.weapons [nearestWeaponIndex].activateIce ();
		}
	}
	
	/// <summary>
	/// Returns the cannon closest to pos, with ties going to the lower index: dist0 == dist1 falls
	/// through to comparing cannon 0 with cannon 2. For example, distances 5, 3, 4 give 1. If that
	/// cannon is dead, it returns the first live cannon by index rather than the next closest, or
	/// -1 when all three are dead.
	/// </summary>
	private int getNearestWeaponIndex (Vector3 pos)
	{
		float dist0 = Mathf.Abs (Vector3.Distance (pos, this.weapons [0].can.transform.position));
		float dist1 = Mathf.Abs (Vector3.Distance (pos, this.weapons [1].can.transform.position));
		float dist2 = Mathf.Abs (Vector3.Distance (pos, this.weapons [2].can.transform.position));
		int nearest;
		if (dist0 > dist1) {
			if (dist1 > dist2) {
				nearest = 2;
			} else {
				nearest = 1;
			}
		} else if (dist0 > dist2) {
			nearest = 2;
		} else {
			nearest = 0;
		}
		if (this.weapons [nearest].isDead) {
			if (!this.weapons [0].isDead) {
				nearest = 0;
			} else if (!this.weapons [1].isDead) {
				nearest = 1;
			} else if (!this.weapons [2].isDead) {
				nearest = 2;
			} else {
				nearest = -1;
			}
		}
		return nearest;
	}
	
	/// <summary>
	/// Plays the death animation, hides the character and its children, tears down all three
	/// cannons and asks the GUI to release any ice.
	/// </summary>
	public void dead ()
	{
		this.manowarAnim.Play ();
		this.characterTarget.SetActiveRecursively (false);
		this.weapons [0].destroyStuff ();
		this.weapons [1].destroyStuff ();
		this.weapons [2].destroyStuff ();
		GameObject.Find ("InGameGuiGO").GetComponent<INGameGUI> ().releaseIce ();
	}
}
