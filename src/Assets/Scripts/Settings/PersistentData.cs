/*
 * Static wrapper over PlayerPrefs for the player's saved state: gold, rubies, scores, sound
 * toggles, camera mode, difficulty unlocks, the chosen ship and cannons, inventory and per-level
 * progress. Each value has its own key string. Mission and progress keys get the difficulty name
 * appended, so each difficulty keeps a separate record. Getters return a fixed default when a key
 * is absent. Flag-style values are tested only with HasKey, so any stored value counts as set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PersistentData
{
	/// <summary>
	/// True once the key exists, whatever its value. SetPurchaseMaked writes the key only the first
	/// time.
	/// </summary>
	public static bool getPurchaseMaked(){
		if (PlayerPrefs.HasKey(first_purchase_key)) {
			return true;
		} 
		
		return false;
	}
	
	public static void SetPurchaseMaked(){
		if (!PlayerPrefs.HasKey(first_purchase_key)) {
			PlayerPrefs.SetInt(first_purchase_key, 1);	
		} 
	}

	#region FIRST LAUNCH FLAG

	/// <summary>
	/// Uses first_launch_key, which is separate from already_launched_key used by
	/// SetAlreadyLaunched further down, so the two launch flags are independent.
	/// </summary>
	public static void setAlreadyLaunched()
	{
		PlayerPrefs.SetInt (first_launch_key, 1);
	}
	
	public static bool isAlreadyLaunched()
	{
		return PlayerPrefs.HasKey (first_launch_key);
	}
	#endregion

	#region LANGUAGE
	public static void setLanguage( string localeName )
	{
		PlayerPrefs.SetString (language_key, localeName);
	}

	public static string getLanguage()
	{
		if (PlayerPrefs.HasKey (language_key)) {
			return PlayerPrefs.GetString (language_key);
		}

		// Falls back to GlobalConfig.instance.defaultLocale, so that instance must exist by the
		// time this is called.
		return GlobalConfig.instance.defaultLocale;
	}
	#endregion


	static string already_launched_key="AlreadyLaunched";
	
	static string music_on_key="MusicON";
	static string effects_on_key="EffectsON";
	
	static string camera_on_key="CameraOn";
	
	static string manowar_type_key="ManowarType";
	static string cannon_type_slot1_key="CannonTypeSlot1";
	static string cannon_type_slot2_key="CannonTypeSlot2";
	static string cannon_type_slot3_key="CannonTypeSlot3";

	static string player_progress_key_new="PlayerProgressNew";

	static string current_mission_key="CurrentMission";
	static string inventory_key="Inventory";
	static string diff_key="DiffKey";
	static string gold_key="GoldKey";
	static string rubies_key="RubiesKey";

	#region DEMO AND NEW EARNINGS

	static string first_time_world= "FirstTimeWorld";
	static string hard_available_key="HardAvailable";
	static string extreme_available_key="ExtremeAvailable";

	#endregion

	// used for statistical data
	static string scores_key="bang_scores";
	static string language_key="bang_language";
	static string first_launch_key="bang_first_launch";
	static string first_purchase_key="bang_first_purchase";


	/// <summary>
	/// Number of levels per difficulty in the progress string. Each level takes four characters, so
	/// a full record is 100 characters.
	/// </summary>
	static int n=25;

	#region DIFFICULTY AND LOCK MAPS
	public static void setHardAvailable() // call when first purchase complete to unlocked all
	{
		PlayerPrefs.SetInt ( hard_available_key, 1 );
	}

	/// <summary>
	/// Presence only: the stored value is never read.
	/// </summary>
	public static bool getHardAvailable()
	{
		if (PlayerPrefs.HasKey ( hard_available_key )) {
			return true;
		}

		return false;
	}

	public static void setExtremeAvailable() // call when hard normal complete
	{
		PlayerPrefs.SetInt (extreme_available_key, 1);
	}

	public static bool getExtremeAvailable()
	{
		if (PlayerPrefs.HasKey (extreme_available_key)) {
			return true;
		}

		return false;
	}

	public static void setFirstTimeInWorld(string diffLevel, int worldID)
	{
		// For example, "Hard" and 2 give the key "FirstTimeWorldHard2". The stored 0 is never
		// read, because the getter checks only whether the key exists.
		string first_time_key=first_time_world+diffLevel+worldID.ToString();
		PlayerPrefs.SetInt (first_time_key, 0);
	}
	
	public static bool getFirstTimeInWorld(string diffLevel, int worldID)
	{
		string first_time_key=first_time_world+diffLevel+worldID.ToString();	
		if (PlayerPrefs.HasKey (first_time_key)) {
			return false;
		}
		
		return true;
	}

	#endregion

	public static void SetGold (int gold)
	{

		// Logs every gold write as a warning.
		Debug.LogWarning ("set gold: " + gold);
		PlayerPrefs.SetInt(gold_key, gold);
	}
	
	public static int GetGold ()
	{
		if(PlayerPrefs.HasKey(gold_key))
		{
			return PlayerPrefs.GetInt(gold_key);
		}
		
		return 0;
	}

	public static void SetRubies (int rubies)
	{
		PlayerPrefs.SetInt(rubies_key, rubies);
	}
	
	public static int GetRubies ()
	{
		if(PlayerPrefs.HasKey(rubies_key))
		{
			return PlayerPrefs.GetInt(rubies_key);
		}
		
		return 0;
	}
	
	public static void SetScores (int scores)
	{
		PlayerPrefs.SetInt(scores_key, scores);
	}
	
	public static int GetScores ()
	{	
		if(PlayerPrefs.HasKey(scores_key))
		{	
			return PlayerPrefs.GetInt(scores_key);
		}
		
		return 0;
	}

	public static void SetDiffLevel( string diffLevel )
	{
		PlayerPrefs.SetString( diff_key, diffLevel );
	}

	public static Difficulty GetDiffLevel()
	{
		if(PlayerPrefs.HasKey( diff_key )) {
			string diffLevel = PlayerPrefs.GetString( diff_key );
			// Compares the stored string against the enum names. Any other string, or a missing
			// key, gives Normal.
			if( diffLevel == Difficulty.Normal.ToString() ) {
				return Difficulty.Normal;
			} else if( diffLevel == Difficulty.Hard.ToString() ) {
				return Difficulty.Hard;
			} else if( diffLevel == Difficulty.Extreme.ToString() ) { 
				return Difficulty.Extreme;
			}
		}
		
		return Difficulty.Normal;
	}
	
	public static void SetCurrentMission (int loc, string diffMode)
	{	
		// One key per difficulty, for example "CurrentMissionNormal".
		string key=current_mission_key+diffMode;
		PlayerPrefs.SetInt(key, loc);
	}
	
	public static int GetCurrentMission (string diffMode)
	{
		string key=current_mission_key+diffMode;
		if(PlayerPrefs.HasKey (key))
		{
			return PlayerPrefs.GetInt (key);
		}
		
		return 0;
	}
	
	/// <summary>
	/// Stores the ids as integers joined by '|', so ids 0, 3 and 5 become "0|3|5". An empty list
	/// stores an empty string.
	/// </summary>
	public static void SetInventory (List<GunTypes> guntypes)
	{
		string inventory = string.Empty;	
		for (int i = 0; i < guntypes.Count; i++) {
			if(i != 0) {	
				inventory += "|";
			}
			
			inventory += ((int)guntypes[i]).ToString();
		}
		
		PlayerPrefs.SetString(inventory_key, inventory);
	}
	
	public static List<GunTypes> GetInventory ()
	{
		List<GunTypes> res = new List<GunTypes>();	
		if(PlayerPrefs.HasKey (inventory_key)) {
			string invent = PlayerPrefs.GetString (inventory_key);
			// An empty stored string gives an empty list. This differs from a missing key, which
			// gives the starter pair below.
			if(invent == string.Empty) {
				return res;	
			}
			
			string[] ids = invent.Split(new Char[]{'|'});
			for (int i = 0; i < ids.Length; i++) {
				int id=0;
				// An entry that won't parse, such as the empty one in "0||3", becomes (GunTypes)0
				// and is still added to the list.
				if(int.TryParse(ids[i]+string.Empty, out id)) { // convert from string to int
					
				} else {		// if we can't parse just use first gun
					id=0;
				}	
				
				res.Add((GunTypes)id);
			}
		} else {	
			// No inventory saved yet: the starter inventory is cannon_01 and cannon_02.
			res.Add( GunTypes.cannon_01);
			res.Add(GunTypes.cannon_02);
		}
		return res; 
	}

	/// <summary>
	/// Defaults to on when no key exists. Only a stored 1 counts as on.
	/// </summary>
	public static bool GetMusicToggle(){
		bool flag=true;
		if(PlayerPrefs.HasKey(music_on_key)) {
			if (PlayerPrefs.GetInt (music_on_key) == 1) {
				flag=true;
			} else {
				flag=false;
			}	
		}

		return flag;
	}

	public static bool GetEffectsToggle(){
		bool flag=true;
		if(PlayerPrefs.HasKey(effects_on_key)) {
			if (PlayerPrefs.GetInt (effects_on_key) == 1) {
				flag=true;
			} else {
				flag=false;
			}	
		}
		
		return flag;
	}	

	public static void SetCameraMode(CameraMode mode){
		PlayerPrefs.SetInt (camera_on_key, (int)mode);
	}

	public static CameraMode GetCameraMode(){
		if (PlayerPrefs.HasKey (camera_on_key)) {
			// Casts the stored int without any range check.
			return (CameraMode)PlayerPrefs.GetInt(camera_on_key);
		}

		return GlobalConfig.instance.defaultCameraMode;
	}

	public static void SetMusicToggle(bool value){
		int music_toggle=0;
		if (value) {
			music_toggle=1;
		} 
		PlayerPrefs.SetInt (music_on_key, music_toggle);
	}
	
	public static void SetEffectsToggle(bool value){
		int sound_toggle=0;
		if (value) {
			sound_toggle=1;
		} 
		PlayerPrefs.SetInt (effects_on_key, sound_toggle);
	}
	
	// player progress
	public static LevelResult[] GetPlayerProgressNew (string diffMode)
	{	
		// Entries start fresh, and level 0 gets status Open. If a saved string is found, its first
		// character overwrites that status.
		LevelResult[] progress=new LevelResult[n];
		for (int i=0; i<n; i++) {
			progress[i]=new LevelResult();
		}	

		progress [0].status = (int)MissionStatus.Open;

		string key = player_progress_key_new + diffMode;
		if (PlayerPrefs.HasKey (key)) {
			string progress_string = PlayerPrefs.GetString (key);
			
			if (progress_string != string.Empty) {
				// Each level reads four single characters: status, accuracyStar, quickStar and
				// brockenStar. For example, a string starting "1320" gives level 0 status 1 with
				// stars 3, 2 and 0. The loop needs at least n*4 characters, and each field must be
				// a single digit for this fixed-width layout to line up.
				for (int i=0; i<n*4; i+=4) {
					int locStatus=0;
					int stars1=0;
					int stars2=0;
					int stars3=0;
					
					if (!int.TryParse (progress_string [i] + string.Empty, out locStatus)) {
						locStatus = 0;
					}
					
					if (!int.TryParse (progress_string [i + 1] + string.Empty, out stars1)) {
						stars1 = 0;
					}
					
					if (!int.TryParse (progress_string [i + 2] + string.Empty, out stars2)) {
						stars2 = 0;
					}
					
					if (!int.TryParse (progress_string [i + 3] + string.Empty, out stars3)) {
						stars3 = 0;
					}

					progress [(i / 4)].status=locStatus;
					progress [(i / 4)].accuracyStar=stars1;
					progress [(i / 4)].quickStar=stars2;
					progress [(i / 4)].brockenStar=stars3;
				}
			} 
		}
		
		string progress_s = string.Empty;
		for (int i = 0; i < n; i++) {
			progress_s += progress [i].status+progress [i].accuracyStar.ToString() + progress [i].quickStar.ToString() + progress [i].brockenStar.ToString();
		}
		
		return progress;
	}
	
	public static void SetPlayerProgressNew (LevelResult[] progress, string diffMode)
	{	
		// progress must hold at least n entries. Each level's four values are written back to back
		// with no separator, matching the layout GetPlayerProgressNew reads.
		string key = player_progress_key_new+diffMode;
		
		string progress_string = string.Empty;
		for (int i = 0; i < n; i++) {
			progress_string += progress[i].status.ToString()+progress[i].accuracyStar.ToString()+progress[i].quickStar.ToString()+progress[i].brockenStar.ToString();
		}
		
		PlayerPrefs.SetString (key, progress_string);
	}
	
	// already launched
	public static void SetAlreadyLaunched ()
	{
		// Separate key and flag from setAlreadyLaunched above.
		PlayerPrefs.SetInt (already_launched_key, 1);
	}
	
	public static bool GetAlreadyLaunched ()
	{
		bool flag=false;
		if (PlayerPrefs.HasKey (already_launched_key)) {
			flag=true;
		} 
		
		return flag;
	}
	
	public static void SetManowarName (ManowarTypes manowar_type)
	{
		PlayerPrefs.SetInt (manowar_type_key, (int)manowar_type);
	}
	
	public static ManowarTypes GetManowarName ()
	{
		if (PlayerPrefs.HasKey (manowar_type_key)) {
			return (ManowarTypes)PlayerPrefs.GetInt (manowar_type_key);
		} 
		
		// Ship used when none has been saved.
		return ManowarTypes.manowar07;
	}
	
	// set cannons
	
	public static GunTypes GetCannonTypeForSlot1 ()
	{
		// Defaults are cannon_01, cannon_02 and empty for slots 1 to 3, which matches the starter
		// inventory.
		if (PlayerPrefs.HasKey (cannon_type_slot1_key)) {
			return (GunTypes)PlayerPrefs.GetInt (cannon_type_slot1_key);
		}

		return GunTypes.cannon_01;
	}
	
	public static GunTypes GetCannonTypeForSlot2 ()
	{
		if (PlayerPrefs.HasKey (cannon_type_slot2_key)) {
			return (GunTypes)PlayerPrefs.GetInt (cannon_type_slot2_key);
		}

		return GunTypes.cannon_02;
	}
	
	public static GunTypes GetCannonTypeForSlot3 ()
	{
		if (PlayerPrefs.HasKey (cannon_type_slot3_key)) {
			return (GunTypes)PlayerPrefs.GetInt (cannon_type_slot3_key);
		}
		
		return GunTypes.empty;
	}

	public static void SetCannonTypeForSlot(GunTypes cannon_type, int slot_id){
		// slot_id is zero-based (0 to 2), while the key names run from 1 to 3. Any other id writes
		// nothing.
		if(slot_id==0){
			PlayerPrefs.SetInt (cannon_type_slot1_key, (int)cannon_type);
		}else if(slot_id==1){
			PlayerPrefs.SetInt (cannon_type_slot2_key, (int)cannon_type);
		}else if(slot_id==2){
			PlayerPrefs.SetInt (cannon_type_slot3_key, (int)cannon_type);
		}
	}
	
	private static void dumpCannons()
	{
		Debug.Log ("-------------------");
		// Reads with GetInt and no HasKey check, so a slot with no saved value logs as
		// (GunTypes)0.
		Debug.Log ("Cannon 1 - " + (GunTypes)PlayerPrefs.GetInt (cannon_type_slot1_key));
		Debug.Log ("Cannon 2 - " + (GunTypes)PlayerPrefs.GetInt (cannon_type_slot2_key));
		Debug.Log ("Cannon 3 - " + (GunTypes)PlayerPrefs.GetInt (cannon_type_slot3_key));
		Debug.Log ("-------------------");
	}	
}
