using System;

// Enemy manowar of one mission (BalanceProvider lists one per mission and difficulty).
[Serializable]
public class EnemyManowarDescriber {
	public int health;
	public int armor;
	/// <summary>
	/// Cannon slots not set in the data stay GunTypes.empty.
	/// </summary>
	public GunTypes cannon1 = GunTypes.empty;
	public GunTypes cannon2 = GunTypes.empty;
	public GunTypes cannon3 = GunTypes.empty;
}
