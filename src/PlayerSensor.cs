using UnityEngine;

/// <summary>
/// A pulse grows a sphere from the default to the max radius at pulseSpeed per second, marking
/// VisionManagers inside as scanned.
/// </summary>
public class PlayerSensor : MonoBehaviour
{
    public Color gizCol;
    public float maxSensorRadius;
    public float defaultSensorRadius; 
    public float pulseSpeed;
    float currentSensorRadius;
    bool pulse;
    public LayerMask sensorCollisionMask;

    // Use this for initialization
    void Awake()
    {
        currentSensorRadius = defaultSensorRadius;
            
    }

    // Update is called once per frame
    void Update()
    {
        //pulse sensor check
        if (Input.GetButtonDown("SensorPulse") && !pulse)
        {
            pulse = true;
        }

        if (pulse)
            Pulse();
	}

    void Pulse()
    {
        currentSensorRadius += pulseSpeed * Time.deltaTime;

        //pulse visions

        Collider[] cols = Physics.OverlapSphere(transform.position, currentSensorRadius, sensorCollisionMask);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject.GetComponent<VisionManager>())
            {
                cols[i].gameObject.GetComponent<VisionManager>().hasBeenScanned = true;

            }
        }

        // The frame that reaches the max radius scans at it, then the radius goes back to the
        // default. Default 5, max 50 and speed 15 take 3 seconds.
        if (currentSensorRadius >= maxSensorRadius)
        {
            pulse = false;
            currentSensorRadius = defaultSensorRadius;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = gizCol;
        Gizmos.DrawSphere(transform.position, currentSensorRadius);
    }
}
