/*
 * Toggles a UI button between usable and greyed-out: setButtonEnabled turns its NGUI button
 * behaviours on or off, swaps the child Background sprite to or from its "_disabled" variant, and
 * fades every child label to half alpha.
 */
using UnityEngine;

public class GUIUtils
{
	public static void setButtonEnabled(Transform button, bool enabled, bool changeTexture = true)
	{
		if (button.GetComponent<UIButtonScale>() != null)
		{
			button.GetComponent<UIButtonScale>().enabled = enabled;
		}
		if (button.GetComponent<UIButtonSound>() != null)
		{
			button.GetComponent<UIButtonSound>().enabled = enabled;
		}
		if (button.GetComponent<UIButtonOffset>() != null)
		{
			button.GetComponent<UIButtonOffset>().enabled = enabled;
		}
		if (button.GetComponent<UIButtonMessage>() != null)
		{
			button.GetComponent<UIButtonMessage>().enabled = enabled;
		}
		// A child named Background with a UISprite must exist even when changeTexture is false,
		// because its sprite name is read before that check.
		string spriteName = button.FindChild("Background").GetComponent<UISprite>().spriteName;
		if (changeTexture)
		{
			bool isDisabledSprite = spriteName.EndsWith("_disabled");
			// The nine characters removed are the "_disabled" suffix. Example: disabling "btn"
			// gives "btn_disabled", and enabling "btn_disabled" gives "btn". A name already in the
			// wanted form is kept, so repeated calls change nothing.
			button.FindChild("Background").GetComponent<UISprite>().spriteName = ((!enabled) ? (isDisabledSprite ? spriteName : (spriteName + "_disabled")) : (isDisabledSprite ? spriteName.Remove(spriteName.Length - 9) : spriteName));
		}
		foreach (UILabel label in button.GetComponentsInChildren<UILabel>())
		{
			if (enabled)
			{
				label.alpha = 1f;
			}
			else
			{
				label.alpha = 0.5f;
			}
		}
	}
}
