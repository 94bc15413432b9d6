/*
 * Exposes the player's camera mode, music toggle and effects toggle as properties that read and
 * write PersistentData on every access, so nothing is cached here. The single instance is found in
 * the scene or created on a new object kept across loads.
 */
using UnityEngine;

// Player's settings, kept in PersistentData.
public class SettingsManager : MonoBehaviour {

	private static SettingsManager _inctance = null;
	public static SettingsManager instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(SettingsManager)) as SettingsManager;
				if (_inctance == null)
				{
					GameObject go = new GameObject("SettingsManager");
					_inctance = go.AddComponent<SettingsManager>();
					DontDestroyOnLoad(go);
				}
			}

			return _inctance;
		}
	}

	void Awake() {
		// sound effects follow the listener volume (music sources ignore it, see IgnoreVolume)
		AudioListener.volume = effectsEnabled ? 1 : 0;
	}

	public CameraMode cameraMode {
		get { return PersistentData.GetCameraMode(); }
		set { PersistentData.SetCameraMode(value); }
	}

	public bool musicEnabled {
		get { return PersistentData.GetMusicToggle(); }
		set { PersistentData.SetMusicToggle(value); }
	}

	public bool effectsEnabled {
		get { return PersistentData.GetEffectsToggle(); }
		// SoundFactory.play checks this on each call, so turning effects off stops new sounds even
		// though only Awake sets the listener volume.
		set { PersistentData.SetEffectsToggle(value); }
	}
}
