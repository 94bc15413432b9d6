/*
 * Shared popup base that reads font settings in init and uses them to rescale and shift labels.
 */
using UnityEngine;

public class popupBase : MonoBehaviour
{
	FontSettings fsettings;

	protected virtual void init()
	{
		fsettings = StringsManager.instance.getFontSettings();
	}

	/// <summary>
	/// Requires init first. It multiplies x and y scale, forces z scale to 1 and adds the offset.
	/// With a factor of (0.8, 1.1), a scale of (20, 20) becomes (16, 22), and a second call
	/// compounds it.
	/// </summary>
	protected virtual void makeRelativeSize(UILabel label )
	{
		label.transform.localScale = new Vector3(label.transform.localScale.x * fsettings.scale.x, 
		                                         label.transform.localScale.y * fsettings.scale.y, 
		                                         1);
		
		label.transform.localPosition = new Vector3(label.transform.localPosition.x + fsettings.offset.x, 
		                                            label.transform.localPosition.y + fsettings.offset.y,
		                                            label.transform.localPosition.z);
	}
}
