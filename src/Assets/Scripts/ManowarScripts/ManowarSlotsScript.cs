/*
 * Keeps three gun slots on a ship, each holding a gun type and a spawned gun object parented under
 * that slot's target transform. Start loads the saved types and rebuilds every gun. SwapGun,
 * getSlotTarget, getCannonTypeForSlot and setCannonTypeForSlot map a 0-based slot id to its slot.
 * Ids outside 0 to 2 are ignored, or return null or GunTypes.empty. Each swap destroys the slot's
 * old gun before spawning the new one, so a slot keeps at most one gun object.
 */
using UnityEngine;

public class ManowarSlotsScript : MonoBehaviour {

	public ManowarTypes type;

	/// <summary>
	/// This default is overwritten by the saved type in Start.
	/// </summary>
	public GunTypes slot1 = GunTypes.cannon_01;
	public GunTypes slot2;
	public GunTypes slot3;

	public Transform slot1_target;
	public Transform slot2_target;
	public Transform slot3_target;

	public Transform[] slot_targets;

	GameObject gun1, gun2, gun3; 

	// Use this for initialization
	void Start () {
		slot1 = PersistentData.GetCannonTypeForSlot1 ();
		slot2 = PersistentData.GetCannonTypeForSlot2 ();
		slot3 = PersistentData.GetCannonTypeForSlot3 ();
		GetGuns ();
	}

	public void SwapGun(GunTypes to, int slot_id)
	{
		if (slot_id == 0) {
			SwapGun1 (to);
		} else if (slot_id == 1) {
			SwapGun2 (to);
		} else if (slot_id == 2) {
			SwapGun3 (to);
		}
	}

	public Transform getSlotTarget(int slot_id){
		if (slot_id == 0) {
			return slot1_target;
		} else if (slot_id == 1) {
			return slot2_target;
		} else if (slot_id == 2) {
			return slot3_target;
		}

		return null;
	}

	public GunTypes getCannonTypeForSlot(int slot_id){
		if (slot_id == 0) {
			return slot1;
		} else if (slot_id == 1) {
			return slot2;
		} else if (slot_id == 2) {
			return slot3;
		}

		return GunTypes.empty;
	}

	public void setCannonTypeForSlot(GunTypes gunType, int slot_id){
		if (slot_id == 0) {
			slot1=gunType;
		} else if (slot_id == 1) {
			slot2=gunType;
		} else if (slot_id == 2) {
			slot3=gunType;
		}

		// Rebuilds all three guns, not just the changed slot.
		GetGuns();
	}

	public void SwapGun1(GunTypes to)
	{
		if(gun1 != null)
		{
			Destroy(gun1);
		}
		
		slot1 = to;
		
		// An empty type leaves the slot bare once the old gun is destroyed.
		if(slot1 != GunTypes.empty)
		{
			//Load the gun	
			gun1 = (GameObject)Instantiate(ResourceManager.I.LoadGunPrefab(slot1.ToString()), slot1_target.position, Quaternion.identity);
			gun1.transform.Rotate(new Vector3(270, 0, 0));
			gun1.transform.parent = slot1_target;
			// After parenting, the local rotation is reset so the gun takes its target's
			// orientation.
			gun1.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	public void SwapGun2(GunTypes to)
	{
		if(gun2 != null)
		{
			Destroy(gun2);
		}
		
		slot2 = to;
		
		if(slot2 != GunTypes.empty)
		{
			//Load the gun	
			gun2 = (GameObject)Instantiate(ResourceManager.I.LoadGunPrefab(slot2.ToString()), slot2_target.position, Quaternion.identity);
			gun2.transform.Rotate(new Vector3(270, 0, 0));
			gun2.transform.parent = slot2_target;
			gun2.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	public void SwapGun3(GunTypes to)
	{
		if(gun3 != null)
		{
			Destroy(gun3);
		}
		
		slot3 = to;
		
		if(slot3 != GunTypes.empty)
		{
			//Load the gun	
			gun3 = (GameObject)Instantiate(ResourceManager.I.LoadGunPrefab(slot3.ToString()), slot3_target.position, Quaternion.identity);
			gun3.transform.Rotate(new Vector3(270, 0, 0));
			gun3.transform.parent = slot3_target;
			gun3.transform.localEulerAngles = Vector3.zero;
		}
	}

	public void GetGuns(){
		SwapGun1(slot1);
		SwapGun2(slot2);
		SwapGun3(slot3);	
	}
}
