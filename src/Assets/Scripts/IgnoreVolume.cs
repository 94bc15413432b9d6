/*
 * Makes an attached AudioSource ignore the global AudioListener volume, if one exists.
 */
using UnityEngine;

public class IgnoreVolume : MonoBehaviour
{
    void Awake()
    {
        if (gameObject.GetComponent<AudioSource>())
        {
            gameObject.GetComponent<AudioSource>().ignoreListenerVolume = true;
        }
    }
}
