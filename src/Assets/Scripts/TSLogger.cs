using UnityEngine;

namespace AssemblyCSharp
{
	// Tagged debug log of the plugin managers: prints through Debug.Log.
	public class TSLogger
	{
		public static void DEBUG(string tag, string message)
		{
			Debug.Log("[" + tag + "] " + message);
		}
	}
}
