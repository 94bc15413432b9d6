/*
 * Per-ship component that gives the ship's ManowarTypes and three cannon dummy transforms set in
 * the inspector.
 */
using UnityEngine;

public class ManowarHelper : MonoBehaviour {

	public ManowarTypes manowarType;
	public Transform cannon1Dummy;
	public Transform cannon2Dummy;
	public Transform cannon3Dummy;
}
