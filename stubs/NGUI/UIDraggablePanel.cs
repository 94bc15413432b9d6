// Small working replacement of NGUI's UIDraggablePanel: there is no clipping or dragging here; it keeps the drag amount it was given.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public Vector2 relativePositionOnReset;

	public Vector2 dragAmount;

	public void ResetPosition()
	{
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		dragAmount = new Vector2(x, y);
	}
}
