/*
 * Builds lookup tables of cannon and ship parameters from the provider held by GlobalConfig, and
 * answers balance queries that depend on difficulty. On Awake, parseGameData copies the provider's
 * arrays, keys cannons and ships by type, and splits cannons into three shop lists sorted by cost.
 * The getters pick the normal, hard or extreme array by PlayerProfile.currentDifficulty and index
 * it by mission. The enemy ship getters use the normal arrays while the tutorial runs. Callers
 * reach it through the static instance, so it must have woken before any getter is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CannonParams {
	public GunTypes cannonType = GunTypes.cannon_01;
	public CannonCategory category;
	public int gunType;
	public float cooldown;
	public int minDmg;
	public int maxDmg;
	public int health;
	public int armor;
	public int crit;
	public MoneyType moneyType;
	public int cost;
	public int costRubies;
	
	/// <summary>
	/// Integer mean of the damage range, rounded toward zero: minDmg 5 and maxDmg 8 give 6.
	/// </summary>
	public int damage { get { return (minDmg + maxDmg) / 2; } }
}

[Serializable]
public class ManowarParams {
	public ManowarTypes manowarType;
	public int health;
	public int armor;
	public MoneyType moneyType;
	public int cost;
	public int costRubies;
}

public class Balance : MonoBehaviour {

	public Dictionary <GunTypes, CannonParams> cannons;
	public Dictionary <ManowarTypes, ManowarParams> manowars;

	private int [] bonus_money;
	private int [] bonus_money_hard;
	private int [] bonus_money_extreme;

	private int [] mission_time;
	private int [] mission_time_hard;
	private int [] mission_time_extreme;
	
	private EnemyManowarDescriber [] enemy_manowar_describers;
	private EnemyManowarDescriber [] enemy_manowar_describers_hard;
	private EnemyManowarDescriber [] enemy_manowar_describers_extreme;
	
	[NonSerializedAttribute]
	public List <GunTypes> shop_list_cannons_gaub;
	
	[NonSerializedAttribute]
	public List <GunTypes> shop_list_cannons_mortira;
	
	[NonSerializedAttribute]
	public List <GunTypes> shop_list_cannons_speed;
	
	[NonSerializedAttribute]
	public int tutorialBonus;
	

	[NonSerializedAttribute]
	public int newMapBonus;
	
    /// <summary>
    /// The FindObjectOfType lookup repeats on each access until a Balance is found, then the result
    /// is cached.
    /// </summary>
    private static Balance _inctance = null;
    public static Balance instance
    {
        get
        {
            if (_inctance == null)
            {
                _inctance = FindObjectOfType(typeof(Balance)) as Balance;
            }

            return _inctance;
		}
	}
	
	/// <summary>
	/// Awake runs before Start in the same scene load, so other scripts can read the tables from
	/// their Start; GlobalConfig.instance.balance must already be reachable here.
	/// </summary>
	void Awake() {
		parseGameData();
	}

	private void parseGameData() {
		BalanceProvider provider = GlobalConfig.instance.balance;
		CannonParams [] cParams = provider.cannons_data;
		
		cannons = new Dictionary <GunTypes, CannonParams>();
		for(int i = 0; i < cParams.Length; i++) {
			// Dictionary.Add throws on a second entry with the same cannonType, so the data must
			// list each cannon type once; the same holds for ship types below.
			cannons.Add(cParams[i].cannonType, cParams[i]);
		}
		
		ManowarParams [] mParams = provider.manowars_data;
		manowars = new Dictionary <ManowarTypes, ManowarParams>();
		for(int i = 0; i < mParams.Length; i++) {
			manowars.Add(mParams[i].manowarType, mParams[i]);
		}

		shop_list_cannons_gaub = new List <GunTypes>();
		shop_list_cannons_mortira = new List <GunTypes>();
		shop_list_cannons_speed = new List <GunTypes>();

		foreach (GunTypes key in cannons.Keys) {
			CannonParams cannonDesc = cannons[key];
			// The list is chosen by the integer gunType compared with CannonCategory values; a
			// cannon that matches none of the three cases appears in no shop list.
			switch ( cannonDesc.gunType ){
				case (int)CannonCategory.gaub:
					shop_list_cannons_gaub.Add(cannonDesc.cannonType);
					break;
				case (int)CannonCategory.mortira:
					shop_list_cannons_mortira.Add(cannonDesc.cannonType);
					break;
				case (int)CannonCategory.speed:
					shop_list_cannons_speed.Add(cannonDesc.cannonType);
					break;
			}
		}

		// Each list is ordered by ascending cost, so the cheapest cannon comes first; List.Sort is
		// not stable, so cannons of equal cost may come out in any order.
		shop_list_cannons_gaub.Sort(delegate (GunTypes p1, GunTypes p2) 
				    { return cannons[p1].cost.CompareTo(cannons[p2].cost); });
		shop_list_cannons_mortira.Sort(delegate (GunTypes p1, GunTypes p2) 
				    { return cannons[p1].cost.CompareTo(cannons[p2].cost); });
		shop_list_cannons_speed.Sort(delegate (GunTypes p1, GunTypes p2) 
				    { return cannons[p1].cost.CompareTo(cannons[p2].cost); });

		// These arrays are assigned by reference, so Balance and the provider share the same
		// arrays.
		bonus_money = provider.bonus_money;
		bonus_money_hard = provider.bonus_money_hard;
		bonus_money_extreme = provider.bonus_money_extreme;

		mission_time = provider.mission_time;
		mission_time_hard = provider.mission_time_hard;
		mission_time_extreme = provider.mission_time_extreme;

		tutorialBonus = provider.tutorialBonus;
		newMapBonus = provider.newMapBonus;
		
		enemy_manowar_describers = provider.enemy_manowar_describers;
		enemy_manowar_describers_hard = provider.enemy_manowar_describers_hard;
		enemy_manowar_describers_extreme = provider.enemy_manowar_describers_extreme;
	}
	
	/// <summary>
	/// Any difficulty other than Hard or Extreme reads the base array; a mission_id outside the
	/// array throws IndexOutOfRangeException.
	/// </summary>
	public int getBonusMoney(int mission_id) {
		if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
			return bonus_money_hard[mission_id];
		} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
			return bonus_money_extreme[mission_id];
		} else {
			return bonus_money[mission_id];
		}
	}
	
	/// <summary>
	/// Pays half the first-clear bonus for a replayed mission, using integer division: a bonus of
	/// 151 pays 75.
	/// </summary>
	public int getBonusMoneyRepeat(int mission_id) {
		if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
			return bonus_money_hard[mission_id] / 2;
		} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
			return bonus_money_extreme[mission_id] / 2;
		} else {
			return bonus_money[mission_id] / 2;
		}
	}
	
	public int getMissionTime(int mission_id) {
		if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
			return mission_time_hard[mission_id];
		} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
			return mission_time_extreme[mission_id];
		} else {
			return mission_time[mission_id];
		}
	}

	/// <summary>
	/// While the tutorial is running, the base describers are used whatever the difficulty;
	/// otherwise the array is chosen as in getBonusMoney. The armor and cannon getters below follow
	/// the same rule.
	/// </summary>
	public int getEnemyManowarHealth(int mission) {
		
		if(TutorialManager.instance.enabledNow) {
			return enemy_manowar_describers[mission].health;
		} else {
			if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
				return enemy_manowar_describers_hard[mission].health;
			} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
				return enemy_manowar_describers_extreme[mission].health;
			} else {
				return enemy_manowar_describers[mission].health;
			}
		}
	}
	
	public int getEnemyManowarArmor(int mission) {
		if(TutorialManager.instance.enabledNow) {
			return enemy_manowar_describers[mission].armor;
		} else {
			if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
				return enemy_manowar_describers_hard[mission].armor;
			} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
				return enemy_manowar_describers_extreme[mission].armor;
			} else {
				return enemy_manowar_describers[mission].armor;
			}
		}
		
	}
	
	/// <summary>
	/// Gives cannon slot one as ToString text, chosen by the same tutorial and difficulty rule as
	/// getEnemyManowarHealth; slots two and three repeat it.
	/// </summary>
	public string getEnemyCannon1(int mission) {
		if(TutorialManager.instance.enabledNow) {
			return enemy_manowar_describers[mission].cannon1.ToString();
		} else {
			if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
				return enemy_manowar_describers_hard[mission].cannon1.ToString();
			} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
				return enemy_manowar_describers_extreme[mission].cannon1.ToString();
			} else {
				return enemy_manowar_describers[mission].cannon1.ToString();
			}
		}
	}
	
	public string getEnemyCannon2(int mission) {
		if(TutorialManager.instance.enabledNow) {
			return enemy_manowar_describers[mission].cannon2.ToString();
		} else {
			if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
				return enemy_manowar_describers_hard[mission].cannon2.ToString();
			} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
				return enemy_manowar_describers_extreme[mission].cannon2.ToString();
			} else {
				return enemy_manowar_describers[mission].cannon2.ToString();
			}
		}
	}
	
	public string getEnemyCannon3(int mission) {
		if(TutorialManager.instance.enabledNow) {
			return enemy_manowar_describers[mission].cannon3.ToString();
		} else {
			if(PlayerProfile.currentDifficulty == Difficulty.Hard) {
				return enemy_manowar_describers_hard[mission].cannon3.ToString();
			} else if(PlayerProfile.currentDifficulty == Difficulty.Extreme) {
				return enemy_manowar_describers_extreme[mission].cannon3.ToString();
			} else {
				return enemy_manowar_describers[mission].cannon3.ToString();
			}
		}
	}
}
