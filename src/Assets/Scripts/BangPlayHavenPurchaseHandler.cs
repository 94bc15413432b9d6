using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Class responsible for handling purchases made through PlayHaven.
/// </summary>
public class BangPlayHavenPurchaseHandler : MonoBehaviour 
{
    /// <summary>
    /// Does nothing, so this component adds no behaviour on load.
    /// </summary>
    void Awake() 
    {
    }
}
