/*
 * Moves the main camera between cannon views. Each view is a pair of animated objects: the camera
 * follows one and looks at the other. start picks a view index. In smooth mode, Update plays the
 * pair on the next frame and tracks them until stop runs after the clip length. In instant mode,
 * the camera jumps to the pair's positions. The button handlers choose the view index and
 * navigator move from the player's current position and set PlayerBevaviour.currentWeapon.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	/// <summary>
	/// gos and lookAts are indexed together by the view number passed to start.
	/// </summary>
	public GameObject[] gos;
	public GameObject[] lookAts;

	public GameObject[] gosInstant;
	public GameObject[] lookAtsInstant;

	Transform cameraTransform;
	
	private CameraMode _currentMode;

	public CameraMode currentMode
	{
		get{return _currentMode;}
	}

	bool _isRun = false;

	bool animChanged = false;

	public PathNavigatorBase navigator;

	PlayerBevaviour player;

	/// <summary>
	/// Stays at -1 until the first start call, and isFreeForShot reports false while it is -1.
	/// </summary>
	public static int currentAnim = -1;

	public static CameraController instance;


	/// <summary>
	/// Instant mode is always available; smooth mode is available only while no camera clip is
	/// being followed.
	/// </summary>
	public bool isAvailable
	{
		get
		{
			if (_currentMode == CameraMode.InstantlyMove)
				return true;
			return !_isRun;
		}
	}

	void Awake()
	{
		instance = this;
		cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;		
		player = gameObject.GetComponent<PlayerBevaviour>();
		_currentMode = SettingsManager.instance.cameraMode;

		// Instant mode plays every clip once at Awake and skips the intro branch in the button
		// handlers.
		if (_currentMode == CameraMode.InstantlyMove)
		{
			foreach(GameObject go in gos)
			{
				go.animation.Play();
			}
			foreach (GameObject lookAt in lookAts)
			{
				lookAt.animation.Play();
			}
			isStartPosition = false;
		}
	}
	
	void Start () 
	{
		// Smooth mode opens on view 3 and leaves the first selection to a button. In instant mode,
		// ignoreMode=true still animates view 0.
		if (_currentMode == CameraMode.SmoothlyMove)
		{
			start(3, true);
		}
		else
		{
			start(0, true);
			PlayerBevaviour.currentWeapon = 0;
		}
	}

	bool isStartPosition = true;
	
	/// <summary>
	/// First cannon button
	/// </summary>
	public void onFirstButton()
	{
		// From the intro view, the first cannon plays view 0 with no navigator move, while the
		// other two buttons also start a move.
		if (isStartPosition && _currentMode == CameraMode.SmoothlyMove)
		{
			PlayerBevaviour.currentWeapon = 0;
			start(0, false);
			isStartPosition = false;
		}
		else
		{
			if (navigator.currentPlayerPosition == 0)
			{
				return;
			}
			
			if (navigator.currentPlayerPosition == 1)
			{
				if (_currentMode == CameraMode.InstantlyMove)
				{
					navigator.placeOnCannon(1);
				}
				else
				{
					navigator.startMove(21);
				}
				PlayerBevaviour.currentWeapon = 0;
				start(7, false);
			}	
			else if (navigator.currentPlayerPosition == 2)
			{
				if (_currentMode == CameraMode.InstantlyMove)
				{
					navigator.placeOnCannon(1);
				}
				else
				{
					navigator.startMove(31);
				}
				PlayerBevaviour.currentWeapon = 0;
				start(10, false);
			}
		}
	}
	
	/// <summary>
	/// Second cannon button
	/// </summary>
	public void onSecondButton()
	{
		if (isStartPosition && _currentMode == CameraMode.SmoothlyMove)
		{
			PlayerBevaviour.currentWeapon = 1;
			navigator.startMove(12);
			start(1, false);
			isStartPosition = false;
		}
		else
		{
			if (navigator.currentPlayerPosition == 1)
			{			
				return;
			}
			
			if (navigator.currentPlayerPosition == 0)
			{
				if (_currentMode == CameraMode.InstantlyMove)
				{
					navigator.placeOnCannon(2);
				}
				else
				{
					navigator.startMove(12);
				}
				PlayerBevaviour.currentWeapon = 1;
				start(4, false);
			}
			else if (navigator.currentPlayerPosition == 2)
			{
				if (_currentMode == CameraMode.InstantlyMove)
				{
					navigator.placeOnCannon(2);
				}
				else
				{
					navigator.startMove(32);
				}
				PlayerBevaviour.currentWeapon = 1;
				start(11, false);
			}
		}
	}
	
	/// <summary>
	/// Third cannon button
	/// </summary>
	public void onThirdButton()
	{
		if (isStartPosition && _currentMode == CameraMode.SmoothlyMove)
		{
			PlayerBevaviour.currentWeapon = 2;
			navigator.startMove(13);
			start(2, false);
			isStartPosition = false;
		}	
		else
		{	
			// Unlike the other two handlers, this guard tests currentWeapon rather than
			// navigator.currentPlayerPosition.
			if (PlayerBevaviour.currentWeapon == 2)
			{			
				return;
			}
			
			if (navigator.currentPlayerPosition == 1)
			{
				
				if (_currentMode == CameraMode.InstantlyMove)
				{
					navigator.placeOnCannon(3);
				}
				else
				{
					navigator.startMove(23);
				}
				PlayerBevaviour.currentWeapon = 2;
				start(8, false);
			}
			else if (navigator.currentPlayerPosition == 0)
			{
				if (_currentMode == CameraMode.InstantlyMove)
				{
					navigator.placeOnCannon(3);
				}
				else
				{
					navigator.startMove(13);
				}
				PlayerBevaviour.currentWeapon = 2;
				start(5, false);
			}
		}
	
	}

	void Update()
	{
		// Clips start one frame after start sets the flag. stop is scheduled for the mover clip's
		// length, and on later frames the camera copies the mover's position and aims at the
		// look-at object.
		if (animChanged)
		{
			_isRun = true;
			animChanged = false;
			Animation goAnim = gos[currentAnim].GetComponent<Animation>();
			goAnim.Play();
			Animation lookAtAnim = lookAts[currentAnim].GetComponent<Animation>() ;
			lookAtAnim.Play();
			Invoke("stop", goAnim.clip.length);
		}
		else if (_isRun)
		{
			cameraTransform.position = gos[currentAnim].transform.position;
			cameraTransform.LookAt(lookAts[currentAnim].transform);
		}
		
	}


	public bool isFreeForShot()
	{
		if (currentAnim == -1)
			return false;

		return true;
	}

	/// <summary>
	/// Clearing _isRun stops Update following the previous clip. The repair button is disabled
	/// until stop re-evaluates it after the animated move.
	/// </summary>
	public void start(int index, bool ignoreMode = false)
	{
		currentAnim = index;
		_isRun = false;		
		if (_currentMode == CameraMode.SmoothlyMove || ignoreMode)
		{			
			GameGuiEventsHandler.instance.setRepairEnable(false);

			animChanged = true;
		}
		else
		{
			cameraTransform.position = gos[currentAnim].transform.position;
			cameraTransform.LookAt(lookAts[currentAnim].transform);
			checkRepair();
		}
	}

	public void stop()
	{

		if (TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.CANNON_SELECT_STAGE)
		{
			// Views 3, 6 and 9 finish without advancing the tutorial to SHOT_STAGE; Start uses
			// view 3 as the opening view.
			if (currentAnim != 3 && currentAnim != 6 && currentAnim != 9)
				TutorialManager.instance.setStage(TutorialStage.SHOT_STAGE);
		}
		else if (TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.CANNON_SELECT_STAGE2)
		{
			TutorialManager.instance.setStage(TutorialStage.REPAIR_STAGE);
		}
		
		// Shooting is unblocked only once the camera has arrived.
		PlayerBevaviour.shotBlock = false;

		if ((PlayerBevaviour.currentWeapon == 0
			&& player.weapons[0].isActive && player.weapons[0].health.curHealth < player.weapons[0].health.maxHealth)
			|| (PlayerBevaviour.currentWeapon == 1
			&& player.weapons[1].isActive && player.weapons[1].health.curHealth < player.weapons[1].health.maxHealth)
			|| (PlayerBevaviour.currentWeapon == 2
			&& player.weapons[2].isActive && player.weapons[2].health.curHealth < player.weapons[2].health.maxHealth))
		{
			GameGuiEventsHandler.instance.setRepairEnable(true);
		}
		else
		{
			GameGuiEventsHandler.instance.setRepairEnable(false);	
		}

		_isRun = false;
	}


	/// <summary>
	/// Instant-mode counterpart of stop's repair check. In tutorial stage CANNON_SELECT_STAGE2, it
	/// also forces repair on and advances to REPAIR_STAGE.
	/// </summary>
	private void checkRepair()
	{
		if ((PlayerBevaviour.currentWeapon == 0
			&& player.weapons[0].isActive && player.weapons[0].health.curHealth < player.weapons[0].health.maxHealth)
			|| (PlayerBevaviour.currentWeapon == 1
			&& player.weapons[1].isActive && player.weapons[1].health.curHealth < player.weapons[1].health.maxHealth)
			|| (PlayerBevaviour.currentWeapon == 2
			&& player.weapons[2].isActive && player.weapons[2].health.curHealth < player.weapons[2].health.maxHealth))
		{
			GameGuiEventsHandler.instance.setRepairEnable(true);
		}
		else
		{
			GameGuiEventsHandler.instance.setRepairEnable(false);	
		}

		if (TutorialManager.instance.enabledNow && TutorialManager.instance.currentStage == TutorialStage.CANNON_SELECT_STAGE2)
		{


			GameGuiEventsHandler.instance.setRepairEnable(true);
			TutorialManager.instance.setStage(TutorialStage.REPAIR_STAGE);
		}
	}

}
