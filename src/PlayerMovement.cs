/*
 * Applies swim thrust and turning torque to the player's Rigidbody, using axis values passed in by
 * a caller. Forward uses swimForce, or sprintForce while sprint is true, scaled by
 * frozenMultiplier. Freeze drops that multiplier to 0.1 until UpdateEffects counts the freeze
 * down. Yaw, Pitch and Roll reverse direction while PlayerStats.isInverted is set. StartSprint and
 * StopSprint raise and lower swimForce, and it never drops below its Awake value.
 */
using Assets.Code;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody rb;

    public float swimForce;
    float frozenMultiplier;
    public float sprintForce;
    public bool sprint;
    public float sprintModifier;
    /// <summary>
    /// Holds swimForce as set at Awake; StopSprint never lets swimForce fall below it.
    /// </summary>
    float startSpeed;

    public float yawForce;
    public float pitchForce;
    public float rollForce;

    /// <summary>
    /// UpdateEffects subtracts Time.deltaTime, in seconds, from a counter that starts at this
    /// value.
    /// </summary>
    public float freezeTimeMs;
    public float concussionTimeMs;
    bool frozen;
    bool concussed;
    float frozenCounter;
    float concussedCounter;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        startSpeed = swimForce;
        frozenCounter = freezeTimeMs;
        concussedCounter = concussionTimeMs;
        frozenMultiplier = 1;
        
    }
    public void Forward(float axis)
    {
        if (!sprint)
        {
            // swimForce already includes any StartSprint bonus; sprintForce replaces it only while
            // the public sprint flag is true.
            rb.AddForce(transform.forward * axis * frozenMultiplier * swimForce * Time.deltaTime);
        }
        else if (sprint)
        {
            rb.AddForce(transform.forward * axis * frozenMultiplier * sprintForce * Time.deltaTime);
        }
    }
    public void Yaw(float axis)
    {
        if (PlayerStats.isInverted)
        {
            rb.AddTorque(transform.up * (yawForce) * axis * Time.deltaTime * -1);
        }
        else
        {
            rb.AddTorque(transform.up * (yawForce) * axis * Time.deltaTime);
        }

    }
    public void Pitch(float pitchAxis)
    {
        if (PlayerStats.isInverted)
        {
            rb.AddTorque(transform.right * pitchForce * (pitchAxis) * Time.deltaTime * -1);
        }
        else
        {
            rb.AddTorque(transform.right * pitchForce * (pitchAxis) * Time.deltaTime);
        }
        
    }
    public void Roll(float rollAxis)
    {
        if (PlayerStats.isInverted)
        {
            // The torque already uses -rollForce, so the -1 here makes an inverted roll turn the
            // opposite way from the normal one.
            rb.AddTorque(transform.forward * -rollForce * rollAxis * Time.deltaTime * -1);
        }
        else
        {
            rb.AddTorque(transform.forward * -rollForce * rollAxis * Time.deltaTime);
        }
        
    }
    public void StartSprint()
    {
        // Each call adds the bonus again. With a start of 10 and a modifier of 5, two calls give
        // 20, and one StopSprint gives 15.
        swimForce += sprintModifier;
        
    }
    
    public void StopSprint()
    {
        swimForce -= sprintModifier;
        // The floor stops a StopSprint without a matching StartSprint from going below the start:
        // 10 - 5 = 5 is raised back to 10.
        if (swimForce < startSpeed)
        {
            swimForce = startSpeed;
        }
    }

    /// <summary>
    /// Must run every frame for a freeze to last freezeTimeMs seconds. At the end it restores full
    /// thrust and reloads the counter for the next freeze.
    /// </summary>
    public void UpdateEffects()
    {
        if (frozen)
        {
            frozenCounter -= Time.deltaTime;
            if (frozenCounter <= 0)
            {
                frozen = false;
                frozenMultiplier = 1;
                frozenCounter = freezeTimeMs;
            }

            Debug.Log("Frozen");
        }
        
    }

    public void Freeze()
    {
        // A second Freeze during a freeze does not reset the counter, so the freeze still ends
        // when the first one would have.
        frozen = true;
        frozenMultiplier = 0.1f;
    }


}
