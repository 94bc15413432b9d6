/*
 * Destroys its own object lifeTime seconds after it starts.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
    public float lifeTime;
    void Start ()
    {
        Invoke("Kill",lifeTime);
    }
    void Kill()
    {
        Destroy(gameObject);
    }
}
