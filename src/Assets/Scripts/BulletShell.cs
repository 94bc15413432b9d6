/*
 * Turns its object once at start by the fixed Euler angles (10, 90, 90).
 */
using UnityEngine;

public class BulletShell : MonoBehaviour
{
    void Start ()
    {
        gameObject.transform.Rotate(10.0f, 90.0f, 90.0f);
    }
}
