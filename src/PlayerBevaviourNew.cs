/*
 * Fetches InputController and ManowarController from the same GameObject during Awake, then calls
 * build, which is empty; isDead returns true and the rest do nothing.
 */
using UnityEngine;

public class PlayerBevaviourNew : MonoBehaviour
{
	private ManowarController _manowarController;

	private InputController _inputController;

	private void Awake ()
	{
		this._inputController = base.gameObject.GetComponent<InputController> ();
		this._manowarController = base.gameObject.GetComponent<ManowarController> ();
		this.build ();
	}
	
	private void build ()
	{
	}
	
	public bool isDead ()
	{
		return true;
	}
	
	public void think ()
	{
	}
	
	public void onPause ()
	{
	}
	
	public void onResume ()
	{
	}
}
