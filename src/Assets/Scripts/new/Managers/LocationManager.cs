/*
 * On Awake, finds the active scene objects tagged HideOnAwake and deactivates each one together
 * with its children.
 */
using UnityEngine;

public class LocationManager : MonoBehaviour {
    public Color ambientColor;
	private void Awake(){
		configureLocation();
	}
	
	private void configureLocation(){
		GameObject[] roomBonusSprites = GameObject.FindGameObjectsWithTag("HideOnAwake");
        foreach(GameObject bonusSprite in roomBonusSprites){
            bonusSprite.SetActiveRecursively(false);
        }
	}
}
