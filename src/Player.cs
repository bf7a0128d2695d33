/*
 * Each frame, passes the four movement axes to PlayerMovement and the Sprint and Fire1 buttons to
 * it and to PlayerCombat, both looked up on this object in Awake, then has both refresh their
 * effects.
 */
using UnityEngine;

/// <summary>
/// The player's charge, and the controls that drive PlayerMovement and PlayerCombat on this object.
/// </summary>
public class Player : MonoBehaviour
{
    public float currentCharge = 100;
    PlayerMovement movement;
    PlayerCombat combat;

    void Awake()
    {
        movement = GetComponent<PlayerMovement>();
        combat = GetComponent<PlayerCombat>();
    }

    void Update()
    {
        movement.Forward(Input.GetAxis("Vertical"));
        movement.Yaw(Input.GetAxis("Horizontal"));
        movement.Pitch(Input.GetAxis("Pitch"));
        movement.Roll(Input.GetAxis("Roll"));
        // Down and Up are true only on the frame the button changes, so each press starts and ends
        // one sprint.
        if (Input.GetButtonDown("Sprint"))
        {
            movement.StartSprint();
        }
        if (Input.GetButtonUp("Sprint"))
        {
            movement.StopSprint();
        }

        if (Input.GetButton("Fire1"))
        {
            combat.Attack();
        }
        else
        {
            combat.ClearAttackEffects();
        }

        movement.UpdateEffects();
        combat.GunEffects();
    }
}
