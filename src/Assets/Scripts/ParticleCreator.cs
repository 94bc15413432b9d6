/*
 * Holds a particle Transform reference assignable in the Inspector.
 */
using UnityEngine;

public class ParticleCreator : MonoBehaviour
{
    public Transform particle;

    void OnCollisionEnter(Collision collision)
    {
    }
}
