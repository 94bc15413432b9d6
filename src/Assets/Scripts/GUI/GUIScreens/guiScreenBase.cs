using UnityEngine;

// Base of the full GUI screens: the font settings of popupBase, read on first use
// when a screen sizes a label before calling init() (TutorialGuiHelper does).
public class guiScreenBase : popupBase {
	private bool _initialised = false;

	protected override void init() {
		base.init();
		_initialised = true;
	}

	protected override void makeRelativeSize(UILabel label) {
		if (!_initialised) {
			init();
		}
		base.makeRelativeSize(label);
	}
}
