using UnityEngine;

// HUD health bar: the "Bar" sprite is scaled along x by cur/max, the "Label" shows the health left.
public class HealthBarHUD : MonoBehaviour {

	public Transform _bar;
	public UILabel _label;

	private float _fullWidth = -1;
	private float _shownPart = 1;
	private float _targetPart = 1;

	void Awake () {
		if(_bar == null && transform.FindChild("Bar") != null) {
			_bar = transform.FindChild("Bar");
		}
		if(_label == null && transform.FindChild("Label") != null) {
			_label = transform.FindChild("Label").GetComponent<UILabel>();
		}
		if(_bar != null) {
			_fullWidth = _bar.localScale.x;
		}
	}

	public void init(float maxHealth) {
		setValue(maxHealth, maxHealth, false);
	}

	// smooth: the bar runs down to the new value instead of jumping there
	public void setValue(float cur, float max, bool smooth) {
		_targetPart = max > 0 ? System.Math.Max(0f, System.Math.Min(1f, cur / max)) : 0;
		if(!smooth) {
			_shownPart = _targetPart;
		}
		applyBar();

		if(_label != null) {
			_label.text = ((int)System.Math.Ceiling(cur)).ToString();
		}
	}

	void Update () {
		if(_shownPart != _targetPart) {
			float step = Time.deltaTime;
			_shownPart = Mathf.Abs(_targetPart - _shownPart) <= step ? _targetPart : _shownPart + (_targetPart > _shownPart ? step : -step);
			applyBar();
		}
	}

	private void applyBar() {
		if(_bar == null) {
			return;
		}
		if(_fullWidth < 0) {
			_fullWidth = _bar.localScale.x;
		}
		_bar.localScale = Utils.changeScale(_bar.localScale, _fullWidth * _shownPart, _bar.localScale.y, _bar.localScale.z);
	}
}
