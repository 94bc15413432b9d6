using UnityEngine;

// Frame animation of a UISprite (the tutorial's finger hint): cycles spriteName over frames;
// without frames it blinks the sprite.
public class AnimatedSprite : MonoBehaviour {
	public UISprite sprite;
	public string[] frames;
	public float frameTime = 0.15f;

	private int _frame;

	public void StartAnimate() {
		if (sprite == null) {
			sprite = GetComponent<UISprite>();
		}
		_frame = 0;
		CancelInvoke("nextFrame");
		if (sprite != null) {
			sprite.enabled = true;
			InvokeRepeating("nextFrame", 0f, frameTime);
		}
	}

	private void nextFrame() {
		if (frames != null && frames.Length > 0) {
			sprite.spriteName = frames[_frame % frames.Length];
		} else {
			sprite.enabled = _frame % 2 == 0;
		}
		_frame++;
	}

	void OnDisable() {
		CancelInvoke("nextFrame");
	}
}
