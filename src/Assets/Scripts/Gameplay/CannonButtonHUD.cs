using UnityEngine;

// A cannon button of the battle HUD: its state (normal, reloading, repairing), the reload/repair
// indicator ("Indicator": UISprite + ActivityIndicatorHUD) and the cannon's health ("Health": HealthBarHUD).
public class CannonButtonHUD : MonoBehaviour {

	public ActivityIndicatorHUD _indicator;
	public HealthBarHUD _healthBar;

	private CannonState _currentState = CannonState.NormalState;
	public CannonState currentState {
		get { return _currentState; }
	}

	private bool _paused;

	void Awake () {
		if(_indicator == null && transform.FindChild("Indicator") != null) {
			_indicator = transform.FindChild("Indicator").GetComponent<ActivityIndicatorHUD>();
		}
		if(_healthBar == null && transform.FindChild("Health") != null) {
			_healthBar = transform.FindChild("Health").GetComponent<HealthBarHUD>();
		}
	}

	public void setState(CannonState state, float time) {
		_currentState = state;
		_paused = false;
		if(_indicator == null) {
			return;
		}
		_indicator.hide();
		if(state != CannonState.NormalState) {
			_indicator.startIndicator(time);
		}
	}

	public void pauseState() {
		if(_currentState == CannonState.NormalState || _paused) {
			return;
		}
		_paused = true;
		if(_indicator != null) {
			_indicator.pause();
		}
	}

	public void resumeState() {
		if(!_paused) {
			return;
		}
		_paused = false;
		if(_indicator != null) {
			_indicator.resume();
		}
	}

	public void setHealth(float cur, float max) {
		if(_healthBar != null) {
			_healthBar.setValue(cur, max, true);
		}
	}
}
