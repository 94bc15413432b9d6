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

	public void setState(CannonState state, float time) {
		_currentState = state;
		_paused = false;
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
		_indicator.pause();
	}

	public void resumeState() {
		if(!_paused) {
			return;
		}
		_paused = false;
		_indicator.resume();
	}

	public void setHealth(float cur, float max) {
		_healthBar.setValue(cur, max, true);
	}
}
