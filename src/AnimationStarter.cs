/*
 * Stops the attached Animation, then replays it after delay seconds.
 */
using UnityEngine;

public class AnimationStarter : MonoBehaviour {

	public float delay;

	void startAnim() {
		GetComponent<Animation>().Play();
	}

	public void Restart() {
		GetComponent<Animation>().Stop();
		Invoke("startAnim",delay);
	}
}
