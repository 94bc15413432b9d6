/*
 * Walks a character between three cannon positions along six fixed waypoint paths, one for each
 * ordered pair. startMove or moveToCurrentCannon teleports the character to a path's first
 * waypoint and starts moveCharacterCor, which steers toward nextWP every frame. Update notices
 * arrival within 0.2 units, advances nextWP and restarts the coroutine, and at the last waypoint
 * it hands control back. For an enemy that means invoking EnemyBevaviour.shotSingleplayer; the
 * player either idles at the cannon or walks again if PlayerBevaviour.currentWeapon changed
 * meanwhile. currentPlayerPosition, which is 0-based, changes when a walk starts, not when it
 * ends.
 */
using System.Collections;
using UnityEngine;

public class PathNavigator2 : PathNavigatorBase
{
	public GameObject characterTarget;
	
	private Transform characterTransform;
	
	/// <summary>
	/// wayA_B leads from cannon A to cannon B, numbered from 1, and its last waypoint is where the
	/// character stands at B.
	/// </summary>
	public CharacterPath way1_2;
	
	public CharacterPath way1_3;
	
	public CharacterPath way2_1;
	
	public CharacterPath way2_3;
	
	public CharacterPath way3_1;
	
	public CharacterPath way3_2;
	
	public bool isEnemy;
	
	private EnemyBevaviour behaviour;
	
	private PlayerBevaviour player;
	
	private CharacterPath currentPath;
	
	private Vector3 nextWP;
	
	private int indexNextWP;
	
	public bool isMoving_;
	
	/// <summary>
	/// Holds the tag of the waypoint whose animation last played, so the same clip is not
	/// restarted.
	/// </summary>
	private string lastAnim = string.Empty;
	
	public override bool isMoving ()
	{
		return this.isMoving_;
	}
	
	/// <summary>
	/// index is from*10+to in 1-based cannon numbers: 23 takes way2_3 and sets position 2. An enemy
	/// that is already walking ignores new requests, and any other index leaves currentPath and the
	/// position unchanged. Each path needs at least two waypoints, because the walk begins at [0]
	/// heading for [1].
	/// </summary>
	public override void startMove (int index)
	{
		if (this.isMoving () && this.isEnemy) {
			return;
		}
		// Clearing lastAnim makes the first waypoint's animation play even if its tag matches the
		// last one from the previous walk.
		this.lastAnim = string.Empty;
		switch (index) {
		case 12:
			this.currentPath = this.way1_2;
			this.currentPlayerPosition = 1;
			break;

		case 13:
			this.currentPath = this.way1_3;
			this.currentPlayerPosition = 2;
			break;

		case 21:
			this.currentPath = this.way2_1;
			this.currentPlayerPosition = 0;
			break;

		case 23:
			this.currentPath = this.way2_3;
			this.currentPlayerPosition = 2;
			break;

		case 31:
			this.currentPath = this.way3_1;
			this.currentPlayerPosition = 0;
			break;

		case 32:
			this.currentPath = this.way3_2;
			this.currentPlayerPosition = 1;
			break;
		}
		this.indexNextWP = 0;
		this.characterTransform.position = this.currentPath.waypoints [0].transform.position;
		this.nextWP = this.currentPath.waypoints [1].transform.position;
		this.isMoving_ = true;
		base.StartCoroutine ("moveCharacterCor");
		this.characterTarget.GetComponent<Animation> ().Play ("walk");
	}
	
	/// <summary>
	/// Snaps the player onto cannon index (1-based) without walking, using the end point of a path
	/// that finishes there, then faces that cannon. This needs player, which Start sets only when
	/// isEnemy is false.
	/// </summary>
	public override void placeOnCannon (int index)
	{
		Vector3 position = Vector3.one;
		switch (index) {
		case 1:
			this.currentPlayerPosition = 0;
			position = this.way2_1.waypoints [this.way2_1.waypoints.Length - 1].transform.position;
			break;

		case 2:
			this.currentPlayerPosition = 1;
			position = this.way1_2.waypoints [this.way1_2.waypoints.Length - 1].transform.position;
			break;

		case 3:
			this.currentPlayerPosition = 2;
			position = this.way1_3.waypoints [this.way1_3.waypoints.Length - 1].transform.position;
			break;

		default:
			UnityEngine.Debug.LogError ("Wrong position index!");
			break;
		}
		this.characterTransform.position = position;
		this.characterTransform.LookAt (this.player.weapons [index - 1].can.transform);
		// Only yaw and roll are kept, so LookAt cannot tilt the character up or down.
		this.characterTransform.eulerAngles = new Vector3 (0f, this.characterTarget.transform.eulerAngles.y, this.characterTarget.transform.eulerAngles.z);
	}
	
	private void Start ()
	{
		this.indexNextWP = 0;
		if (this.isEnemy) {
			this.behaviour = base.gameObject.GetComponent<EnemyBevaviour> ();
		} else {
			this.player = base.gameObject.GetComponent<PlayerBevaviour> ();
		}
		this.characterTransform = this.characterTarget.transform;
	}
	
	private IEnumerator moveCharacterCor ()
	{
		while ((this.characterTransform.position - this.nextWP).magnitude > 0.2f) {
			this.characterTransform.LookAt (this.nextWP);
			// Moves 6 units per second along the facing; at 60 fps that is 0.1 units per frame,
			// under the 0.2 arrival radius.
			this.characterTransform.Translate (Vector3.forward * Time.deltaTime * 6f, Space.Self);
			this.characterTransform.eulerAngles = new Vector3 (0f, this.characterTarget.transform.eulerAngles.y, this.characterTarget.transform.eulerAngles.z);
			yield return 0;
		}
	}
	
	private void Update ()
	{
		if (this.isMoving_ && (this.characterTransform.position - this.nextWP).magnitude < 0.2f) {
			base.StopCoroutine ("moveCharacterCor");
			if (this.indexNextWP == this.currentPath.waypoints.Length - 1) {
				// Outside a running game the character stops at the last waypoint, but isMoving_
				// stays true.
				if (GameplayManager.isGame) {
					this.isMoving_ = false;
					if (this.isEnemy) {
						this.characterTarget.GetComponent<Animation> ().Play ("charge");
						this.characterTransform.LookAt (this.behaviour.weapons [this.currentPlayerPosition].can.transform);
						// The shot fires one second after arrival, after the charge animation has
						// started.
						this.behaviour.Invoke ("shotSingleplayer", 1f);
					} else if (PlayerBevaviour.currentWeapon != this.currentPlayerPosition) {
						this.moveToCurrentCannon ();
					} else {
						this.characterTransform.LookAt (this.player.weapons [PlayerBevaviour.currentWeapon].can.transform);
						this.characterTarget.GetComponent<Animation> ().Play ("idle");
					}
				}
			} else {
				this.indexNextWP++;
				this.nextWP = this.currentPath.waypoints [this.indexNextWP].transform.position;
				base.StartCoroutine ("moveCharacterCor");
				// A waypoint's tag names the animation for the leg leading to it, and the
				// animation is replayed only when the tag changes.
				if (this.lastAnim != this.currentPath.waypoints [this.indexNextWP].tag) {
					this.characterTarget.GetComponent<Animation> ().Play (this.currentPath.waypoints [this.indexNextWP].tag);
				}
				this.lastAnim = this.currentPath.waypoints [this.indexNextWP].tag;
			}
		}
	}
	
	/// <summary>
	/// Picks the path from currentPlayerPosition to PlayerBevaviour.currentWeapon and starts it as
	/// startMove does, but without clearing lastAnim. It returns at once if the character is
	/// already there.
	/// </summary>
	private void moveToCurrentCannon ()
	{
		if (this.currentPlayerPosition == PlayerBevaviour.currentWeapon) {
			return;
		}
		if (this.currentPlayerPosition == 0) {
			if (PlayerBevaviour.currentWeapon == 1) {
				this.currentPlayerPosition = 1;
				this.currentPath = this.way1_2;
			} else if (PlayerBevaviour.currentWeapon == 2) {
				this.currentPlayerPosition = 2;
				this.currentPath = this.way1_3;
			}
		} else if (this.currentPlayerPosition == 1) {
			if (PlayerBevaviour.currentWeapon == 0) {
				this.currentPlayerPosition = 0;
				this.currentPath = this.way2_1;
			} else if (PlayerBevaviour.currentWeapon == 2) {
				this.currentPlayerPosition = 2;
				this.currentPath = this.way2_3;
			}
		} else if (this.currentPlayerPosition == 2) {
			if (PlayerBevaviour.currentWeapon == 0) {
				this.currentPlayerPosition = 0;
				this.currentPath = this.way3_1;
			} else if (PlayerBevaviour.currentWeapon == 1) {
				this.currentPlayerPosition = 1;
				this.currentPath = this.way3_2;
			}
		}
		this.indexNextWP = 0;
		this.characterTransform.position = this.currentPath.waypoints [0].transform.position;
		this.nextWP = this.currentPath.waypoints [1].transform.position;
		this.isMoving_ = true;
		base.StartCoroutine ("moveCharacterCor");
		this.characterTarget.GetComponent<Animation> ().Play ("walk");
	}
}
