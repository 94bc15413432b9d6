/*
 * A component whose Awake does nothing; it holds no state.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour {

	void Awake() {}
}
