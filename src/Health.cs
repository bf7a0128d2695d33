using UnityEngine;

/// <summary>
/// Hit points of whatever the weapons can damage. At 0 or below the object is destroyed.
/// </summary>
public class Health : MonoBehaviour
{
    public float currentHealth = 100;

    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
        if (currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void TakeDamage(float damage, RaycastHit hit)
    {
        TakeDamage(damage);
    }
}
