/*
 * Sets up a ship at wake by giving it a new health controller and caching the camera mode from
 * SettingsManager.
 */
using UnityEngine;

public class ManowarController : MonoBehaviour {

	public ManowarTypes manowarType;

	public Transform cannon1Dummy;
	public Transform cannon2Dummy;
	public Transform cannon3Dummy;
    public Transform characterTransform;

    public Animation[] splinesPos;
    public Animation[] splinesRot;
	
	private CameraMode _cameraMode;

	private HealthController _healthController;       	// reference to health controller on ship.
	
	void Awake () 
    {
		//get health controller reference.
		_healthController = gameObject.AddComponent<HealthController>();
		
		_cameraMode = SettingsManager.instance.cameraMode;
	}

	public void configureManowar(GunTypes _cannon1, GunTypes _cannon2, GunTypes _cannon3)
	{
	}
}
