/*
 * A component with empty Start and Update, holding no state.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
	private void Start ()
	{
	}
	
	private void Update ()
	{
	}
}
