using UnityEngine;

/// <summary>
/// Homes on myTarget at mySpeed units a second, or flies straight ahead while it has none. The first
/// Enemy-tagged collider it touches takes 10 damage and the missile is destroyed.
/// </summary>
public class PlayerMissile : MonoBehaviour
{
    public float mySpeed;
    public GameObject myTarget;

    void Update()
    {
        if (myTarget)
        {
            transform.position = Vector3.MoveTowards(transform.position, myTarget.transform.position, mySpeed * Time.deltaTime);
        }
        else
        {
            transform.position += transform.forward * mySpeed * Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            if (other.GetComponent<Health>())
            {
                other.GetComponent<Health>().TakeDamage(10);
            }
            Destroy(gameObject);
        }
    }
}
