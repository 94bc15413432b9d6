/*
 * Abstract base declaring index-based move and cannon placement, plus a position field.
 */
using UnityEngine;

public abstract class PathNavigatorBase : MonoBehaviour
{
	public int currentPlayerPosition;
	
	public abstract bool isMoving ();
	
	public abstract void startMove (int index);
	
	public abstract void placeOnCannon (int index);
}
