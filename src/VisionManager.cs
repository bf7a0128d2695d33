using UnityEngine;

/// <summary>
/// Marks an object that the sensor or the scanner has reached.
/// </summary>
public class VisionManager : MonoBehaviour
{
    public bool hasBeenScanned;
}
