/*
 * Tests the sensor pulse and the scan on the example scene. Bare marker bodies with a
 * VisionManager are placed at chosen distances, SensorPulse is held, and the tests check which
 * markers and enemies are marked or shown, that both reward boxes turn into pickups, how long the
 * scan ball lasts, and that a scan with too little charge never starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScanTests
{
    static VisionManager Marker(Vector3 position) => Game.Body("Marker", position).AddComponent<VisionManager>();

    [Fact]
    public void ASensorPulseMarksWhatItsMaximumRadiusReachesAndNothingBeyond()
    {
        Game.Load();
        // Two units a frame from 5: the pulse scans at 49, then at 51 and ends.
        Level.player.GetComponent<PlayerSensor>().pulseSpeed = 100;
        // Body's spheres keep the default radius 0.5; OverlapSphere with radius 51 reaches centres
        // up to 51.5 away, past 50.2 but short of 52.
        VisionManager near = Marker(new Vector3(0, 3, 0));
        VisionManager inside = Marker(new Vector3(0, 50.2f, 0));
        VisionManager beyond = Marker(new Vector3(0, 52, 0));
        Game.Run(30, "SensorPulse");
        Assert.True(near.hasBeenScanned);
        Assert.True(inside.hasBeenScanned);
        Assert.False(beyond.hasBeenScanned);
    }

    [Fact]
    public void AScanGrowsRevealsAndMarksWhatItReachesOpensTheBoxesAndEndsAtTheSonarRange()
    {
        Game.Load();
        // With the sensor disabled, any marking here comes from the scan.
        Level.player.GetComponent<PlayerSensor>().enabled = false;
        Scan scan = Level.player.GetComponentsInChildren<Scan>().Single();
        SphereCollider trigger = scan.GetComponent<SphereCollider>();
        Game.Run(1, "SensorPulse");
        Game.Run(100);
        // Index 0 is the scanner's own Transform, so index 1 belongs to its first child, the scan
        // ball.
        Transform ball = scan.gameObject.GetComponentsInChildren<Transform>()[1];
        Assert.InRange(trigger.radius, 16, 17);
        Assert.Equal(trigger.radius, ball.localScale.x);
        // A radius of 16 to 17 reaches enemy 1 at 10 units but not enemy 3 at about 18.2 units,
        // while both boxes lie 5 from the start.
        Assert.True(Level.enemies[0].GetComponent<MeshRenderer>().enabled);
        Assert.True(Level.enemies[0].GetComponent<VisionManager>().hasBeenScanned);
        Assert.False(Level.enemies[2].GetComponent<MeshRenderer>().enabled);
        Assert.False(Level.enemies[2].GetComponent<VisionManager>().hasBeenScanned);
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<RewardBox>());
        Assert.Equal(2, Engine.objects.Count(o => o.GetComponent<Pickup>()));
        // After 370 frames, 7.4 s, the ball is still there; by 380 frames, 7.6 s, it is gone.
        Game.Run(269);
        Assert.False(ball == null);
        Game.Run(10);
        Assert.True(ball == null);
        Assert.Equal(0.1f, trigger.radius);
    }

    [Fact]
    public void NoScanStartsWithLessChargeThanItTakes()
    {
        Game.Load();
        Player player = Level.player.GetComponent<Player>();
        // 24 is below the charge a scan takes, so neither the charge nor the scanner's children
        // should change.
        player.currentCharge = 24;
        Game.Run(2, "SensorPulse");
        Assert.Equal(24, player.currentCharge);
        Assert.Single(Level.player.GetComponentsInChildren<Scan>().Single().gameObject.GetComponentsInChildren<Transform>());
    }
}
