// Small working replacement of NGUI's UIDraggablePanel: there is no clipping or dragging here; resetting and setting the drag amount do nothing.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.one;

	public void ResetPosition()
	{
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
	}
}
