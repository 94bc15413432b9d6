/*
 * Spins its object every frame by fixed per-axis degrees, which can be randomized once at wake.
 */
using UnityEngine;

public class BulletRotator : MonoBehaviour
{
    public float rand_x;
    public float rand_y;
    public float rand_z;
    public bool random;
    
    Transform thisTransform;
    
    void Awake(){
        if (random)
        {
            // The int overload gives whole values from 4 to 7 and replaces any inspector values.
            rand_x = Random.Range(4, 8);
            rand_y = Random.Range(4, 8);
            rand_z = Random.Range(4, 8);
        }
        thisTransform = gameObject.transform;
    }
    void Update ()
    {
        thisTransform.Rotate(new Vector3(rand_x, rand_y, rand_z));
    }
}
