using UnityEngine;

// Frame animation of a UISprite (the tutorial's finger hint): cycles spriteName over frames.
public class AnimatedSprite : MonoBehaviour {
	public UISprite sprite;
	public string[] frames;
	public float frameTime = 0.15f;

	private int _frame;

	public void StartAnimate() {
		_frame = 0;
		CancelInvoke("nextFrame");
		InvokeRepeating("nextFrame", 0f, frameTime);
	}

	private void nextFrame() {
		sprite.spriteName = frames[_frame % frames.Length];
		_frame++;
	}

	void OnDisable() {
		CancelInvoke("nextFrame");
	}
}
