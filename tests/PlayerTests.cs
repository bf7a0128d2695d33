/*
 * Tests the player's swimming, turning, machine gun tracer, freeze, HUD and camera. Most load the
 * example scene with Game.Load, set axes or held buttons, run 0.02 s frames and read back
 * transforms, component fields or slider values. Axes set in Input.axes last across Game.Run
 * calls, since Run replaces only the held buttons; Game.Load clears them.
 */
using System;
using Assets.Code;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// How far the craft, turned to face +x, swims in the frames.
    /// </summary>
    static float Swim(int frames, params string[] held)
    {
        Game.Load();
        // A 90 degree turn about y takes forward from (0, 0, 1) to (1, 0, 0), so the swim should
        // change x alone, as the assertion below checks.
        Level.player.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        Input.axes["Vertical"] = 1;
        Game.Run(frames, held);
        Vector3 position = Level.player.transform.position;
        Assert.True(Math.Abs(position.y) < 0.001f && Math.Abs(position.z) < 0.001f);
        return position.x;
    }

    [Fact]
    public void VerticalSwimsAlongTheForwardDirectionAndFasterWhileSprinting()
    {
        float swum = Swim(20);
        Assert.True(swum > 0);
        // Swim loads the scene again, so the sprinting run starts from the same state as the
        // first.
        Assert.True(Swim(20, "Sprint") > swum);
    }

    static float TurnedRight()
    {
        Game.Run(1);
        Input.axes["Horizontal"] = 1;
        Game.Run(10);
        // Turned from +z toward +x gives a positive x; inverted controls should turn the other way
        // and give a negative one.
        return Level.player.transform.forward.x;
    }

    [Fact]
    public void HorizontalTurnsTheCraftAndTheOtherWayWhenInverted()
    {
        Game.Load();
        Assert.True(TurnedRight() > 0);
        Game.Load();
        PlayerStats.isInverted = true;
        Assert.True(TurnedRight() < 0);
    }

    [Fact]
    public void TheMachineGunShowsATracerFromTheFirePointThatIsHiddenAfterItsOffTimer()
    {
        Game.Load();
        // From (20, 5, 0), the line ahead along +z passes none of the level's enemy or box
        // spheres, and the tracer's far end is expected at the full 50 units.
        Level.player.transform.position = new Vector3(20, 5, 0);
        Game.Run(2, "Fire1");
        PlayerCombat.MachineGunEffect tracer = Level.player.GetComponent<PlayerCombat>().effects[0];
        Assert.True(tracer.line.enabled);
        Assert.Equal(tracer.position.position, tracer.line.GetPosition(0));
        Assert.Equal(tracer.position.position + tracer.position.forward * 50, tracer.line.GetPosition(1));
        // Five frames of 0.02 s are 0.1 s, the tracer's offTimer.
        Game.Run(5);
        Assert.False(tracer.line.enabled);
    }

    /// <summary>
    /// What one frame's thrust adds to the distance that the craft swims in a frame.
    /// </summary>
    static float Thrust()
    {
        float start = Level.player.transform.position.z;
        Game.Run(1);
        float first = Level.player.transform.position.z;
        Game.Run(1);
        // (z2 − z1) − (z1 − z0) cancels the velocity the craft already had, leaving the second
        // frame's velocity gain times 0.02, which tracks that frame's thrust.
        return Level.player.transform.position.z - 2 * first + start;
    }

    [Fact]
    public void FreezeCutsTheThrustToATenthUntilFreezeTimeHasRunOut()
    {
        Game.Load();
        Input.axes["Vertical"] = 1;
        float thrust = Thrust();
        Level.player.GetComponent<PlayerMovement>().Freeze();
        Assert.InRange(Thrust() / thrust, 0.09f, 0.11f);
        // 150 frames are 3 s of game time.
        Game.Run(150);
        Assert.InRange(Thrust() / thrust, 0.99f, 1.01f);
    }

    [Fact]
    public void TheHudShowsThePlayersHealthAndCharge()
    {
        Game.Load();
        Level.player.GetComponent<Health>().currentHealth = 40;
        Level.player.GetComponent<Player>().currentCharge = 30;
        Game.Run(1);
        Assert.Equal(40, Level.healthBar.value);
        Assert.Equal(30, Level.energyBar.value);
    }

    [Fact]
    public void TheCameraClosesOnTheTargetPlusItsStartingOffset()
    {
        Game.Clear();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(5, 0, 5);
        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(5, 10, 5);
        TopDownCamera follow = camera.AddComponent<TopDownCamera>();
        follow.target = target.transform;
        follow.moveSpeed = 5;
        Game.Run(1);
        target.transform.position = new Vector3(8, 0, 5);
        Game.Run(200);
        // After 200 frames, or 4 s, the camera should sit within 0.01 of (8, 10, 5), the target's
        // new place plus the starting offset of 10 on y.
        Assert.True(Vector3.Distance(new Vector3(8, 10, 5), camera.transform.position) < 0.01f);
    }
}
