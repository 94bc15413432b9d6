/*
 * Holds a path identifier string and an array of waypoint GameObjects.
 */
using UnityEngine;

public class CharacterPath : MonoBehaviour
{
	public string pathID;
	
	public GameObject[] waypoints;
}
