/*
 * Keeps health between 0 and maxHealth; any adjustment that leaves it at 0 calls parent.dead().
 */
using UnityEngine;

public class CannonHealthController : MonoBehaviour {
	
	
	
	public float armor = 0;
	
	public float maxHealth = 0;
	
	public float curHealth = 0;
	
	public Cannon parent;
	
	
	// Use this for initialization
	void Start () {
	}
	
	public void calculate()
	{
		curHealth = maxHealth;
	}
	
	public void repair()
	{
		adjust(maxHealth);
	}
	
	public void adjust(float h)
	{
		curHealth += h;
		if (curHealth >= maxHealth)
		{
			curHealth = maxHealth;
		}
		else if (curHealth <= 0)
		{
			curHealth = 0;
		}
		
		updateHud();
	}
	
	/// <summary>
	/// Runs after every adjust, so each further hit at zero health calls dead() again.
	/// </summary>
	void updateHud()
	{		
		if (curHealth <= 0)
		{
			curHealth = 0;
			parent.dead();
		}
	}
}
