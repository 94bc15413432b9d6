using UnityEngine;

// Destroys its object `time` seconds after it starts (time may be set right after AddComponent).
public class DestroyWithTimer : MonoBehaviour {
	public float time = 1f;

	void Start () {
		Destroy(gameObject, time);
	}
}
