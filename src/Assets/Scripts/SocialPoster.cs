using UnityEngine;

// Posting to Facebook/Twitter. The networks' sign-in service is not part of this build
// (GlobalConfig.useFacebook/useTwitter are off), so nothing posts and the status stays failed.
public class SocialPoster : MonoBehaviour {

	public static string lastError = string.Empty;

	public PosterStatus currentStatus = PosterStatus.POST_FAILED;

	private static SocialPoster _inctance = null;
	public static SocialPoster instance
	{
		get
		{
			if (_inctance == null)
			{
				_inctance = FindObjectOfType(typeof(SocialPoster)) as SocialPoster;
				if (_inctance == null)
				{
					GameObject go = new GameObject("SocialPoster");
					_inctance = go.AddComponent<SocialPoster>();
					DontDestroyOnLoad(go);
				}
			}

			return _inctance;
		}
	}
}
