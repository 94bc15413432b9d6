/*
 * Holds the player's ship type and owned cannons; every change calls PlayerProfile.save, so edits
 * are written at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory {

	public ManowarTypes _playerManowar;
	public List<GunTypes> _playerCannons = new List<GunTypes>();
	
	public Inventory(List<GunTypes> cannons,ManowarTypes manowar) {
		_playerCannons = cannons;
		_playerManowar = manowar;
	}
		
	public List<GunTypes> cannons { get { return _playerCannons; } }
	public ManowarTypes manowar { get { return _playerManowar; } }
	
	/// <summary>
	/// cannon_01 is never added to the list, yet save still runs; other types can be added more
	/// than once.
	/// </summary>
	public void addCannon(GunTypes type) {
		if(type != GunTypes.cannon_01) {
			_playerCannons.Add(type);
		}
		PlayerProfile.save();
	}
	
	/// <summary>
	/// Removes the first matching entry; an absent type leaves the list unchanged.
	/// </summary>
	public void removeCannon(GunTypes type) {
		_playerCannons.Remove(type);
		PlayerProfile.save();
	}
	
	public void updateManowar(ManowarTypes type) {
		_playerManowar = type;
		PlayerProfile.save();
	}
}
