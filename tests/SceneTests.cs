/*
 * Drives whole-game behaviour through Assets.Code. One test feeds scripted console input to
 * Program.Main, and the other counts level reloads caused by PlayerStats damage.
 */
using System;
using System.IO;
using Assets.Code;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheExampleSwimsThePlayerAndTheCameraAndAPulseSpendsTheScansCost()
    {
        Game.Clear();
        // Three Vertical=1 lines, a blank line, then SensorPulse; after these inputs the energy
        // bar ends at 75.
        Console.SetIn(new StringReader("Vertical=1\nVertical=1\nVertical=1\n\nSensorPulse\n"));
        Program.Main();
        Assert.True(Level.player.transform.position.z > 0);
        Assert.True(Level.cameraObject.transform.position.z > -5);
        Assert.Equal(75, Level.energyBar.value);
    }

    [Fact]
    public void DamagePastZeroAtOnceOrOverTimeLoadsTheLevelAgainAtFullHealth()
    {
        Game.Clear();
        int loads = 0;
        // Replacing the current level's scene entry turns each reload into a counter increment.
        SceneManager.scenes[PlayerStats.currentLevel] = () => loads++;
        GameObject before = new GameObject();
        PlayerStats.health = 100;
        PlayerStats.TakeDamage(60);
        Assert.Equal(0, loads);
        Assert.Equal(40, PlayerStats.health);
        // 40 minus 50 passes zero, so this reloads the level and restores health to 100.
        PlayerStats.TakeDamage(50);
        Assert.Equal(1, loads);
        Assert.Equal(100, PlayerStats.health);
        Assert.True(before == null);

        new GameObject("Player") { tag = "Player" };
        new GameObject("PlayerStats").AddComponent<PlayerStats>();
        PlayerStats.TakeDamage(0, 10, 10);
        Game.Run(9);
        Assert.Equal(1, loads);
        Assert.Equal(10, PlayerStats.health);
        Game.Run(1);
        Assert.Equal(2, loads);
        Assert.Equal(100, PlayerStats.health);
    }
}
