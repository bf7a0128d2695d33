/*
 * Keeps the player's shared state in static fields, so any script can read or change it without a
 * reference to an instance: health, weapon choice, position, level and timed effects. Start copies
 * the two missile prefabs into static fields, and Update refreshes the player's position every
 * frame. TakeDamage lowers health and may set a damage-over-time pair that Update applies once per
 * frame. CheckDead resets health and reloads the current level once health reaches zero. Freeze
 * and Concuss set timers that Update counts down in seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Code {
    public class PlayerStats : MonoBehaviour {
        public static float health = 100;
        public GameObject miniMissile;
        public GameObject playerHomingMissile;
        /// <summary>
        /// Static copies of the prefabs above, set in Start, so that static-only callers can
        /// instantiate them; PlayerCombat spawns the homing missile from here.
        /// </summary>
        public static GameObject miniMissilePass;
        public static GameObject playerHomingMissilePass;

        public static float damage;
        public static float sonarRange = 60;

        public static float viewDist = 5;
        public static float moveSpeed;
        public static float attackSpeed;
        public static float rechargeSpeed;
        public static float rollDistance;

        public static Vector3 playerPosition;
        public static int currentLevel;

        /// <summary>
        /// Damage over time: x is the damage taken each frame and y is the number of frames still
        /// to run, so y counts frames, not seconds.
        /// </summary>
        static Vector2 DOT;
        
        
        public enum Weapons { STANDARD, LASER, MISSILE, MACHINEGUN}
        public static Weapons weaponType = Weapons.MACHINEGUN;
        public static float laserRange = 60;
        
        static bool frozen;
        static float freezeTimer;
        static bool concussed;
        static float concussionTimer;

        public static bool isInverted;


        public void Start() {
            miniMissilePass = miniMissile;
            playerHomingMissilePass = playerHomingMissile;
            playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
        }

        void Update() {
            playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;

            // At 60 frames per second, a DOT of (2, 30) removes 60 health over half a second, and
            // CheckDead runs on each tick.
            if (DOT.y > 0) {
                TakeDamage(DOT.x);
                DOT.y--;

            }


            if (frozen) {
                freezeTimer -= Time.deltaTime;
                if (freezeTimer < 0) {
                    frozen = false;
                }
            }

            if (concussed) {
                concussionTimer -= Time.deltaTime;
                if (concussionTimer < 0) {
                    concussed = false;
                }
            }


        }





        public static void TakeDamage(float damageTaken) {
            health -= damageTaken;
            CheckDead();
        }

        public static void TakeDamage(float damageTaken, float DOTDamage, float DOTDuration) {
            health -= damageTaken;

            // The new effect replaces the running one only if its total is larger. The running
            // total uses the ticks still left, so (2, 10) with 5 ticks left scores 10: a new (1,
            // 15) scoring 15 wins, and a (1, 8) scoring 8 does not.
            if (DOTDamage * DOTDuration > DOT.x * DOT.y) {
                DOT.x = DOTDamage;
                DOT.y = DOTDuration;
            }

            CheckDead();

        }

        public static void CheckDead() {
            // The player is dead: the level starts again at full health.
            if (health <= 0) {
                // Health is reset before the load because a static field keeps its value across
                // scene loads.
                health = 100;
                SceneManager.LoadScene(currentLevel);
            }
        }

        public static void Freeze(float freezeDuration) {
            // A shorter freeze never cuts a longer remaining one short; the same rule applies to
            // Concuss below.
            if (freezeDuration > freezeTimer) {
                frozen = true;
                freezeTimer = freezeDuration;

            }
        }

        public static void Concuss(float concussionDuration) {
            if (concussionDuration > concussionTimer) {
                concussed = true;
                concussionTimer = concussionDuration;
            }
        }



    }
}
