/*
 * Carries out the player's attack for whichever weapon PlayerStats.weaponType selects, and drives
 * the effects for it. Each Attack call first hides the laser lines. It then handles the cone,
 * missile, machine-gun or laser weapon if the cooldown in nextAttackTime has passed, or at once if
 * the laser is selected. Trigger events keep the list of enemies inside the cone that the standard
 * attack damages. The machine gun lights its line effects in turn, and GunEffects advances their
 * timers.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Code;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerCombat : MonoBehaviour
{
    public float msBetweenAttacks;
    /// <summary>
    /// This is a Time.time value in seconds; msBetweenAttacks is converted from milliseconds where
    /// this field is set.
    /// </summary>
    float nextAttackTime;

    public Transform attackRayOrigin;
    /// <summary>
    /// This list holds enemies inside this object's trigger; OnTriggerEnter fills it and
    /// OnTriggerExit empties it.
    /// </summary>
    List<GameObject> objectsInDamageCone;
    public ParticleSystem attackParticles;

    public LayerMask laserCollisionMask;
    public LineRenderer[] laserLines;
    public LineRenderer machineGunLine;
    public Transform machineGunFirePoint;
    public MachineGunEffect[] effects;

    /// <summary>
    /// Index of the effect FireMachineGun lights next; it goes back to 0 after the last one.
    /// </summary>
    int effectIndex;

    public GameObject miniMissile;
    GameObject player;
    List<GameObject> enemies = new List<GameObject>();



    [System.Serializable]
    public struct MachineGunEffect
    {
        public Transform position;
        public LineRenderer line;


        /// <summary>
        /// Seconds a shot's line stays visible; counter adds up the time since TurnOn.
        /// </summary>
        public float offTimer;
        public bool on;

        float counter;
        public void Load()
        {
            on = false;
            line.SetPosition(0, position.position);
            line.SetPosition(1, new Vector3(position.position.x, position.position.y, position.position.z * 100));
        }
        /// <summary>
        /// The line is re-aimed 50 units along the point's forward on every call. The on timer only
        /// advances while this method is called, so a line lasts offTimer seconds only if
        /// GunEffects runs every frame.
        /// </summary>
        public void Update()
        {
            line.SetPosition(0, position.position);
            line.SetPosition(1, position.position + position.forward * 50);


            if (on)
            {
                counter += Time.deltaTime;
                if (counter >= offTimer)
                {
                    TurnOff();
                }
            }


        }
        void TurnOff()
        {
            on = false;
            line.enabled = false;
        }
        public void TurnOn()
        {
            line.enabled = true;
            on = true;
            counter = 0;

        }

    }


    void Awake()
    {
        nextAttackTime = Time.time;
        objectsInDamageCone = new List<GameObject>();
        
        player = GameObject.FindGameObjectWithTag("Player");

        for (int i = 0; i < effects.Length; i++)
        {
            // The array element is indexed directly, so the struct is changed in place; a local
            // copy would lose its on and counter values.
            effects[i].Load();
        }
    }

    public bool Attack()
    {
        


        for (int i = 0; i < laserLines.Length; i++)
        {
            laserLines[i].enabled = false;
        }
                

        // The laser skips the cooldown here because it redraws its beams on every call and keeps
        // its own 0.2 second damage tick below.
        if (Time.time > nextAttackTime || (PlayerStats.weaponType == PlayerStats.Weapons.LASER))
        {
            if (PlayerStats.weaponType == PlayerStats.Weapons.STANDARD)
            {
                attackParticles.Play();
                // msBetweenAttacks is in milliseconds, so a value of 500 gives a 0.5 second gap.
                nextAttackTime = Time.time + msBetweenAttacks / 1000;
                //we do the damage cone stuff here
                foreach (GameObject go in objectsInDamageCone)
                {
                    Ray ray = new Ray(attackRayOrigin.position, go.transform.position - attackRayOrigin.position);
                    RaycastHit hit;
                    // Each listed enemy gets Health.TakeDamage(0, hit) when a ray aimed at it hits
                    // any collider within 1000 units, and the hit is passed along.
                    if (Physics.Raycast(ray.origin, ray.direction, out hit, 1000))
                    {
                        if (go.gameObject.GetComponent<Health>())
                        {
                            go.gameObject.GetComponent<Health>().TakeDamage(0, hit);
                        }

                    }

                }
                return true;
            }
            else if (PlayerStats.weaponType == PlayerStats.Weapons.MISSILE)
            {
                // Dividing by 500 doubles the gap, so 500 ms becomes 1 second between missiles.
                nextAttackTime = Time.time + msBetweenAttacks / 500;

                if (true)
                {
                    GameObject missile = Instantiate(PlayerStats.playerHomingMissilePass, player.transform.position, player.transform.rotation);
                    missile.GetComponent<PlayerMissile>().mySpeed = 5;

                    enemies.Clear();
                    enemies.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));

                    int ClosestID = 0;

                    // Linear search for the enemy nearest this object, starting with index 0 as
                    // the best so far. With enemies 8 and 3 units away, ClosestID ends at 1.
                    for (int i = 1; i < enemies.Count; i++)
                    {
                        if (Vector3.Distance(enemies[i].transform.position, this.transform.position) < Vector3.Distance(enemies[ClosestID].transform.position, this.transform.position))
                        {
                            ClosestID = i;

                        }

                    }
                    
                    // With no enemies, the missile still spawns but gets no target; this check
                    // stops enemies[0] being read from an empty list.
                    if (enemies.Count > 0)
                    {
                        missile.GetComponent<PlayerMissile>().myTarget = enemies[ClosestID];
                    }
                }
                
                    return true;

            }
            else if (PlayerStats.weaponType == PlayerStats.Weapons.MACHINEGUN)
            {
                if (nextAttackTime <= Time.time)
                {
                    // The machine gun fires at a fixed 0.17 second interval and ignores
                    // msBetweenAttacks. This branch falls through to return false, even on a frame
                    // when it fires.
                    nextAttackTime = Time.time + 0.17f;

                    Ray ray = new Ray(machineGunFirePoint.position, machineGunFirePoint.forward);
                    Debug.DrawRay(ray.origin, ray.direction * 100, Color.red, 2);
                    RaycastHit hit;
                    // Only colliders in laserCollisionMask within 10000 units count, and each hit
                    // on a Health takes 5 damage.
                    if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000,laserCollisionMask))
                    {
                        Debug.Log("Machine gun hit");
                        if (hit.collider.GetComponent<Health>())
                        {

                            hit.collider.GetComponent<Health>().TakeDamage(5);
                        }

                    }
                    FireMachineGun();
                }
            }

            else if (PlayerStats.weaponType == PlayerStats.Weapons.LASER)
            {
                
                // Only the first three colliders in range get beams and damage, so laserLines
                // needs at least three entries whenever three or more targets are in range.
                Collider[] cols = Physics.OverlapSphere(transform.position, PlayerStats.laserRange, laserCollisionMask);

                for (int i = 0; i < cols.Length; i++)
                {
                    if (i <= 2)
                    {
                        laserLines[i].enabled = true;
                        laserLines[i].SetPosition(0, attackRayOrigin.position);
                        laserLines[i].SetPosition(1, cols[i].ClosestPoint(attackRayOrigin.position));
                    }
                }
                
                
                // Damage is dealt at most every 0.2 seconds, 1 to each beamed target, while the
                // beams are redrawn on every call.
                if (Time.time > nextAttackTime)
                {
                    nextAttackTime = Time.time + 0.2f;
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i <= 2)
                        {
                            if (cols[i].GetComponent<Health>())
                            {
                        
                                cols[i].GetComponent<Health>().TakeDamage(1);
                            }
                        }
                    }
                }
                
                return true;
            }
           
        }
        // This is reached during a cooldown, after a machine-gun shot, or when no branch matches
        // the weapon.
        return false;//we return true if it can attack, else return false;
    }

    public void ClearAttackEffects()
    {
        for (int i = 0; i < laserLines.Length; i++)
        {
            laserLines[i].enabled = false;
        }
    }

    public void GunEffects()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].Update();
        }
    }



    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged Enemy are added, while exits try to remove any object; removing one
        // that was never added does nothing.
        if (other.tag == "Enemy")
        {
            AddToDamageConeList(other.gameObject);

        }
    }
    void OnTriggerExit(Collider other)
    {
        RemoveFromDamageConeList(other.gameObject);
    }

    public void AddToDamageConeList(GameObject toAdd)
    {
        // Duplicates are not checked, and each exit removes only one occurrence.
        objectsInDamageCone.Add(toAdd);
    }
    public void RemoveFromDamageConeList(GameObject toRemove)
    {
        if (objectsInDamageCone.Contains(toRemove))
        {
            objectsInDamageCone.Remove(toRemove);
        }
    }

    public void FireMachineGun()
    {
        effects[effectIndex].TurnOn();
        effectIndex++;
        if (effectIndex >= effects.Length)
        {
            effectIndex = 0;
        }

    }


}
