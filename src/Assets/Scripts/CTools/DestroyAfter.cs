using UnityEngine;

public class DestroyAfter : MonoBehaviour {
	public float destroyAfter=15;
	// Use this for initialization
	void Start () {
		Destroy(gameObject, destroyAfter);
	}
}
