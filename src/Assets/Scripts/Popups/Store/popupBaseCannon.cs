/*
 * Cannon popup base whose virtual buildInfo does nothing unless overridden.
 */
using UnityEngine;

public class popupBaseCannon : popupBase
{
	public virtual void buildInfo(GunTypes gunType)
	{

	}
}
