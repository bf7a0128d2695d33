/*
 * Runs a sonar pulse: pressing SensorPulse while no pulse is active costs the player 25 charge and
 * spawns a scan ball. The ball grows with this object's sphere trigger until the radius reaches
 * sonarRange. Objects with a VisionManager that the trigger touches get their hidden mesh
 * renderers shown and are marked scanned, and tagged reward boxes are opened. Update calls
 * ExpandArea every frame, and isScanning blocks a new pulse until the current one ends.
 */
using UnityEngine;

public class Scan : MonoBehaviour
{
    GameObject Player;
    public GameObject scanBallPrefab;

    GameObject scanBall;
    GameObject thingsScanned;
    bool isExpanded;
    bool isScanning;
    SphereCollider detection;

    float expansionSpeed = 8f;
    float maxRad = 20f;


   public void Start()
    {
        Player = GameObject.FindWithTag("Player");
        // The stat replaces the default of 20 and is read only once, so later changes to
        // sonarRange don't affect this pulse.
        maxRad = Assets.Code.PlayerStats.sonarRange;
        detection = GetComponent<SphereCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isScanning && Input.GetButtonDown("SensorPulse")) {
            // A pulse starts only when the charge covers the 25 it takes.
            if (Player.GetComponent<Player>().currentCharge - 25 >= 0)
            {
                scanBall = Instantiate(scanBallPrefab, this.transform.position, Quaternion.identity);
                scanBall.transform.parent = this.transform;
                isScanning = true;
                Player.GetComponent<Player>().currentCharge -= 25;
            }
        }
        ExpandArea();
    }

    public void ExpandArea()
    {
        if (isScanning == true)
        {
            this.transform.rotation = Quaternion.identity;
            // At 8 units per second, growing from 0.1 to a range of 20 takes about (20 - 0.1) / 8
            // ≈ 2.5 seconds.
            detection.radius += expansionSpeed * Time.deltaTime;
            scanBall.transform.localScale = new Vector3(detection.radius, detection.radius, detection.radius);
            if (detection.radius >= maxRad)
            {
                Destroy(scanBall);
                // Shrinks the trigger back to its small starting radius, ready for the next pulse.
                detection.radius = 0.1f;
                this.transform.rotation = Quaternion.identity;
                isScanning = false;
            }                        
        }              
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<VisionManager>())
        {
            // Enables the disabled renderers under the object that was hit.
            MeshRenderer[] meshRenderers = other.gameObject.GetComponentsInChildren<MeshRenderer>();

            for (int i = 0; i < meshRenderers.Length; i++)
            {
                if (meshRenderers[i].enabled == false)
                {
                    meshRenderers[i].enabled = true;
                }
            }
            other.gameObject.GetComponent<VisionManager>().hasBeenScanned = true;
        }

        if (other.transform.tag == "RewardBox" && other.GetComponent<RewardBox>()) {
            other.GetComponent<RewardBox>().Open();
        }
    }
}
