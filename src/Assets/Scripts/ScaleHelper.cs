/*
 * Shrinks its object to three-quarters scale when the loaded scene's name contains MainMenu.
 */
using UnityEngine;

public class ScaleHelper : MonoBehaviour {

	// Use this for initialization
	void Start()
    {
	    if (Application.loadedLevelName.Contains("MainMenu"))
        {
            gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        }	
	}
}
