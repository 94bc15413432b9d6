/*
 * Inspector-edited container for the balance data that Balance copies on Awake: cannon and ship
 * tables, per-mission arrays for each difficulty, and the tutorial and new-map bonuses.
 */
using UnityEngine;

public class BalanceProvider : MonoBehaviour {

	public string balanceID;
	
	public CannonParams [] cannons_data;
	public ManowarParams [] manowars_data;

	public int [] compareRoundTime;
	public int [] bonus_money;
	public int [] bonus_money_hard;
	public int [] bonus_money_extreme;
	
	public EnemyManowarDescriber [] enemy_manowar_describers;
	public EnemyManowarDescriber [] enemy_manowar_describers_hard;
	public EnemyManowarDescriber [] enemy_manowar_describers_extreme;

	public int [] mission_time;
	public int [] mission_time_hard;
	public int [] mission_time_extreme;

	public int tutorialBonus;
	public int newMapBonus;
}
