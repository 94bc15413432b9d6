/*
 * Plays a six-frame reload animation on the attached UISprite. startIndicator shows frame 0 and
 * schedules step every sixth of the given time, starting after three quarters of one interval.
 * pause and resume only gate stepping, and hide cancels the timer.
 */
using UnityEngine;

public class ActivityIndicatorHUD : MonoBehaviour {

	private UISprite _activitySprite;
	
	private bool _isActive;
	
	private int currentFrame;
	
	void Awake () {
		_activitySprite = gameObject.GetComponent<UISprite>();		
		_activitySprite.enabled = false;
		
	}
	
	
	public void startIndicator(float time) {
		currentFrame = 0;
		
		_activitySprite.enabled = true;
		_activitySprite.spriteName = "GUI_gameplay_idicator_reload_00" ;
		
		_isActive = true;
		
		// With time 3, frames advance every 0.5 s from 0.375 s, so the animation reaches frame 6
		// at 2.875 s.
		float deltaTime = time / 6.0f;
		
		// 75% delay - to syncronize activity indicator
		InvokeRepeating("step", deltaTime * 0.75f, deltaTime);
		
	}
	
	private void step() {
		 if(!_isActive) {
		 	return;
		 }
		 
		 if(currentFrame < 6) {
		 	currentFrame ++;
		 	_activitySprite.spriteName = "GUI_gameplay_idicator_reload_0" + currentFrame;
		 } 
	}
	
	public void hide() {
		CancelInvoke("step");
		
		_activitySprite.enabled = false;
	}
	
	public void pause() {
		_isActive = false;
	}
	
	public void resume() {
		_isActive = true;
	}
	
}
