using UnityEngine;

// Build-wide switches and data of the game; the values come from the config view (Resources).
public class GlobalConfig : MonoBehaviour {

	public bool ADEnabled;
	public bool isDevelopmentBuild = false;	// true fakes purchases (PurchaseManager)
	public bool useTapjoy;
	public bool usePlayhaven;
	public bool useFacebook;
	public bool useTwitter;

	public string ADMOB_ANDROID = string.Empty;
	public string TAPJOY_APP_ID = string.Empty;
	public string TAPJOY_APP_SECRET = string.Empty;

	public string defaultLocale = LocaleType.LocaleEn.ToString();
	public CameraMode defaultCameraMode = CameraMode.SmoothlyMove;

	public TextAsset purchasesDB;
	public BalanceProvider balance;

	private static GlobalConfig _inctance = null;
	public static GlobalConfig instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(GlobalConfig)) as GlobalConfig;
			}

			return _inctance;
		}
	}
}
