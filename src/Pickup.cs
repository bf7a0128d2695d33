/*
 * Makes a spinning pickup that, on any collision, destroys itself; if the other object is tagged
 * Player, it first sets the shared static PlayerStats weapon type to match pickupType.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    public enum Pickups { MachineGun = 0, LaserGun, RocketGun }

    public Pickups pickupType;

    public void ActivatePickup()
    {
        switch (pickupType)
        {
            case Pickups.MachineGun:
                {
                    Assets.Code.PlayerStats.weaponType = Assets.Code.PlayerStats.Weapons.MACHINEGUN;
                    break;
                }
            case Pickups.LaserGun:
                {
                    Assets.Code.PlayerStats.weaponType = Assets.Code.PlayerStats.Weapons.LASER;
                    break;
                }
            case Pickups.RocketGun:
                {
                    Assets.Code.PlayerStats.weaponType = Assets.Code.PlayerStats.Weapons.MISSILE;
                    break;
                }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 16 degrees per second about local up and 6 about local forward, scaled by frame
        // time so the spin doesn't depend on frame rate.
        transform.Rotate(Vector3.up * 16 * Time.deltaTime);
        transform.Rotate(Vector3.forward * 6 * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Player")
        {
            ActivatePickup();
        }
        // This runs for every collision, so a non-player contact also removes the pickup without
        // granting a weapon.
        Destroy(this.gameObject);
    }
}
