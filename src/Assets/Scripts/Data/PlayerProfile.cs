/*
 * Keeps the player's campaign state: mission results and current mission per difficulty, score,
 * gold, rubies and the owned inventory, all backed by PersistentData. load must run first. It
 * fills one PlayerProgress per difficulty, then the difficulty, the score and the inventory.
 * Changes are written through at once: PlayerProgress and Inventory changes call save, which
 * stores the difficulty name, the current difficulty's progress and mission, and the inventory.
 * completeLevel merges a mission result, pays the bonus from Balance, opens the next mission and
 * can unlock Extreme.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerProgress {
	private LevelResult[] _progress;
	private int _currentLocation;

	public PlayerProgress(LevelResult [] prog,int cur) {
		_progress = prog;
		_currentLocation = cur;
	}
	
	public LevelResult [] progress { get { return _progress; } }
	public int currentMission { get { return _currentLocation; } }

	/// <summary>
	/// Calls PlayerProfile.save, which writes the progress and mission of the current difficulty.
	/// </summary>
	public void setCurrentLocation(int loc) {
		_currentLocation = loc;
		PlayerProfile.save();
	}
	
	public void update(LevelResult [] prog) {
		_progress = prog;
		PlayerProfile.save();
	}
	
}

[System.Serializable]
public class LevelResult {
	public int	status;
	public int 	accuracyStar;
	public int 	quickStar;
	public int 	brockenStar;
	public int 	scores;
	
	public LevelResult() {
	}
		
	/// <summary>
	/// Turns each earned flag into 1 or 0; status keeps its default 0 until completeLevel sets it.
	/// </summary>
	public LevelResult(bool accuracy, bool speed, bool brocken,int s) {
		accuracyStar = accuracy ? 1 : 0;
		quickStar = speed ? 1 : 0;
		brockenStar = brocken ? 1 : 0;
		scores = s;
	}		
	
	public void Dump() {
		Debug.Log("status = " + status);
		Debug.Log("accuracy = " + accuracyStar);
	}
	
	/// <summary>
	/// True only for Open or Completed; every other status counts as unavailable.
	/// </summary>
	public bool isAvailable { get { return status == (int)MissionStatus.Open || status == (int)MissionStatus.Completed; } }
}

public class PlayerProfile {

	private static Dictionary <Difficulty,PlayerProgress> _progressData;
	
	public static Inventory inventory;
	
	/// <summary>
	/// Gold paid by the most recent completeLevel, either the full or the halved bonus.
	/// </summary>
	public static int bonus_money;

	private static int _playerScores;
	private static Difficulty _currentDifficulty = Difficulty.Normal;
	
	public static int scores { get { return _playerScores; } }
	public static int gold { get { return PersistentData.GetGold(); } }
	public static int rubies { get { return PersistentData.GetRubies(); } }
	public static Difficulty currentDifficulty { get { return _currentDifficulty; } }
	
	/// <summary>
	/// A negative amount first adds its absolute value to the achievements coin count, then the
	/// balance is clamped at zero: with 30 gold, adjustGold(-50) counts 50 coins and stores 0.
	/// </summary>
	public static void adjustGold (int gold) {
		if(gold < 0) {
			AchievmentsManager.instance.coinsCount += Mathf.Abs(gold);
		}
		int currentGold = PersistentData.GetGold();
		currentGold += gold;
		if (currentGold < 0) {
			currentGold = 0;
		}
		PersistentData.SetGold(currentGold);
	}
	
	/// <summary>
	/// Same rules as adjustGold, applied to rubies and the achievements ruby count.
	/// </summary>
	public static void adjustRubies (int rubies) {
		if(rubies < 0) {
			AchievmentsManager.instance.rubiesCount += Mathf.Abs(rubies);
		}
		int currRubies = PersistentData.GetRubies();
		currRubies += rubies;
		if (currRubies < 0) {
			currRubies = 0;
		}
		PersistentData.SetRubies(currRubies);
	}
	
	/// <summary>
	/// Not clamped; the running total is saved at once.
	/// </summary>
	public static void adjustScores (int scores) {
		_playerScores += scores;
		PersistentData.SetScores(_playerScores);
	}
	
	/// <summary>
	/// Throws if load has not filled _progressData.
	/// </summary>
	public static PlayerProgress getPlayerProgress() {
		return _progressData[_currentDifficulty];
	}
	
	/// <summary>
	/// Saving here writes the newly chosen difficulty's progress, which load already holds.
	/// </summary>
	public static void setDifficulty(Difficulty diff) {
		_currentDifficulty = diff;
		save();
	}
	
	public static void completeLevel(int locID,LevelResult result) {
		
		// This is the stored array itself, so the writes below change the kept progress in place
		// before update saves it.
		LevelResult[] progress = getPlayerProgress().progress;
		
		// This block runs only when the mission was not yet completed, that is, on its first
		// clear.
		if(progress[locID].status != (int)MissionStatus.Completed) {
			//if it is first passing unlock new world
			if(locID == 4 || locID == 9 || locID == 14 || locID == 19) {
				GameplayManager.showNewLocation = true;
			}

			//show complete screen for crosspromo on first passing
			if(locID == 0) {
				BangPlayHavenManager.openPlacement("ch1_st1_complet_screen", false);
			} else if(locID == 1) {
				BangPlayHavenManager.openPlacement("ch1_st2_complet_screen", false);
			} else if(locID == 2) {
				BangPlayHavenManager.openPlacement("ch1_st3_complet_screen", false);
			} else if(locID == 3) {
				BangPlayHavenManager.openPlacement("ch1_st4_complet_screen", false);
			} else if(locID == 4) {
				BangPlayHavenManager.openPlacement("ch1_st5_complet_screen", false);
			} else if(locID == 7) {
				BangPlayHavenManager.openPlacement("ch2_st3_complet_screen", false);
			} else if(locID == 9) {
				BangPlayHavenManager.openPlacement("ch2_st5_complet_screen", false);
			} else if(locID == 12) {
				BangPlayHavenManager.openPlacement("ch3_st3_complet_screen", false);
			} else if(locID == 17) {
				BangPlayHavenManager.openPlacement("ch4_st3_complet_screen", false);
			} else if(locID == 22) {
				BangPlayHavenManager.openPlacement("ch5_st3_complet_screen", false);
			}
		}		
		
		// A replay keeps each star once it is earned: a 1 in result sets it, a 0 keeps the old
		// value, the old scores stay, and the bonus is halved. A first clear stores result itself,
		// marked Completed, and pays the full bonus.
		if(progress[locID].status == (int)MissionStatus.Completed) {
			progress[locID].accuracyStar	= result.accuracyStar == 1 ? result.accuracyStar : progress[locID].accuracyStar;
			progress[locID].quickStar 		= result.quickStar == 1 ? result.quickStar : progress[locID].quickStar;
			progress[locID].brockenStar 	= result.brockenStar == 1 ? result.brockenStar : progress[locID].brockenStar;
			bonus_money = Balance.instance.getBonusMoneyRepeat(locID);
		} else {
			result.status = (int)MissionStatus.Completed;
			progress[locID] = result;
			bonus_money = Balance.instance.getBonusMoney(locID);
		} 
		
		adjustGold(bonus_money);

		// The event carries the stored current mission and this run's own stars and scores, not
		// the merged ones.
		AnalyticsManager.instance.missionCompteleEvent(getPlayerProgress().currentMission,
			result.quickStar == 1,
			result.accuracyStar == 1,
			result.brockenStar == 1,
		   	result.scores);
		
		// Index of the last mission for each difficulty: 22 on Normal, 23 on Hard, 24 otherwise.
		int lastMissionId = 24;
		if(currentDifficulty == Difficulty.Normal) {
			lastMissionId = 22;
		} else if(currentDifficulty == Difficulty.Hard) { 
			lastMissionId = 23;
		}
		
		//open new mission
		if(locID < lastMissionId) {
			if(progress[locID + 1].status == (int)MissionStatus.Closed)	{
				progress[locID + 1].status = (int)MissionStatus.Open;
			}
		} else if(currentDifficulty == Difficulty.Hard && !PersistentData.getExtremeAvailable()) {
			PersistentData.setExtremeAvailable();
			GameplayManager.showNewDifficulty = true;
		}
		
		getPlayerProgress().update(progress);
	}
	
	public static void missionFailed(int locID) {
		Dictionary <string, string> flurryParams = new Dictionary<string, string>(); 
		flurryParams.Add ("MissionID", getPlayerProgress().currentMission.ToString());
		
	}
	
	/// <summary>
	/// First-time flags are stored per world and per difficulty, keyed by the difficulty's name.
	/// </summary>
	public static bool isFisrtTimeInWorld(int worldID) {
		return PersistentData.getFirstTimeInWorld(_currentDifficulty.ToString(),worldID);
	}
	
	public static void setFirstTimeComplete(int worldID) {
		PersistentData.setFirstTimeInWorld(_currentDifficulty.ToString(),worldID);
	}
	
	/// <summary>
	/// Each difficulty's progress and current mission are read under its enum name, the same names
	/// save writes with ToString.
	/// </summary>
	public static void load() {
		_progressData = new Dictionary<Difficulty, PlayerProgress>(); 
		_progressData.Add(Difficulty.Normal,new PlayerProgress(PersistentData.GetPlayerProgressNew("Normal"),PersistentData.GetCurrentMission("Normal")));
		_progressData.Add(Difficulty.Hard,new PlayerProgress(PersistentData.GetPlayerProgressNew("Hard"),PersistentData.GetCurrentMission("Hard")));
		_progressData.Add(Difficulty.Extreme,new PlayerProgress(PersistentData.GetPlayerProgressNew("Extreme"),PersistentData.GetCurrentMission("Extreme")));		

		string progressTest = string.Empty;
		
		LevelResult[] progress = _progressData[_currentDifficulty].progress;
		for(int i = 0; i < 25; i++) {
			progressTest += progress[i].status + "" + progress[i].accuracyStar + "" + progress[i].quickStar + "" + progress[i].brockenStar;		
		}
		
		// The saved difficulty, score and inventory are read last; once load returns,
		// getPlayerProgress and save can be used.
		_currentDifficulty = PersistentData.GetDiffLevel();
		_playerScores = PersistentData.GetScores();
		inventory = new Inventory(PersistentData.GetInventory(), PersistentData.GetManowarName());
	}
	
	/// <summary>
	/// inventory must be set here, so load has to run before any save.
	/// </summary>
	public static void save() {
		
		PersistentData.SetDiffLevel(_currentDifficulty.ToString());
		
		PersistentData.SetPlayerProgressNew(_progressData[_currentDifficulty].progress,_currentDifficulty.ToString());
		PersistentData.SetCurrentMission(_progressData[_currentDifficulty].currentMission,_currentDifficulty.ToString());
		PersistentData.SetInventory(inventory.cannons);
		PersistentData.SetManowarName(inventory.manowar);
	}	
	
	public static bool isValid() {
		return true;
	}
}

[System.Serializable]
public class Mission {
	public string locationName;
	
	/// <summary>
	/// Left out of Unity serialization, so this field is not stored with the mission data.
	/// </summary>
	[System.NonSerializedAttribute]
	public LevelResult result;
	public EnemyTypes enemyType;

	public Vector2 iconPosition;
}
