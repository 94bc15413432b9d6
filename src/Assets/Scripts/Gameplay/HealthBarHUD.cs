using UnityEngine;

// HUD health bar: the "Bar" sprite is scaled along x by cur/max, the "Label" shows the health left.
public class HealthBarHUD : MonoBehaviour {

	public Transform _bar;
	public UILabel _label;

	private float _fullWidth;
	private float _shownPart = 1;
	private float _targetPart = 1;

	void Awake () {
		_fullWidth = _bar.localScale.x;
	}

	public void init(float maxHealth) {
		setValue(maxHealth, maxHealth, false);
	}

	// smooth: the bar runs down to the new value instead of jumping there
	public void setValue(float cur, float max, bool smooth) {
		_targetPart = Mathf.Clamp01(cur / max);
		if(!smooth) {
			_shownPart = _targetPart;
		}
		applyBar();
		_label.text = Mathf.CeilToInt(cur).ToString();
	}

	void Update () {
		if(_shownPart != _targetPart) {
			float step = Time.deltaTime;
			_shownPart = Mathf.Abs(_targetPart - _shownPart) <= step ? _targetPart : _shownPart + (_targetPart > _shownPart ? step : -step);
			applyBar();
		}
	}

	private void applyBar() {
		_bar.localScale = Utils.changeScale(_bar.localScale, _fullWidth * _shownPart, _bar.localScale.y, _bar.localScale.z);
	}
}
