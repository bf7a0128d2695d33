/*
 * Builds the game's scene in code: prefabs and a PlayerStats object, the player with its
 * rigidbody, two spheres, components and children, the HUD sliders, a following camera, three
 * enemies and two reward boxes. The static fields hold what Program and the tests read after Build
 * returns. Child, Line and Tracer parent new objects to player, so they work only once player is
 * assigned.
 */
using Assets.Code;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code with the real classes and their fields set as the scene sets
/// them. The player swims along +z; the enemies lie ahead, a common box behind and a rare box to the
/// right.
/// </summary>
public static class Level
{
    /// <summary>
    /// Layer of the player's own spheres and of the scanner; weaponMask is built to leave out just
    /// this layer.
    /// </summary>
    const int PlayerLayer = 8;
    public static GameObject player;
    public static GameObject cameraObject;
    public static GameObject[] enemies;
    public static Slider healthBar;
    public static Slider energyBar;

    public static void Build()
    {
        // 1 << 8 is 256, and its complement -257 has every bit set but bit 8, so the mask test in
        // Physics passes colliders on every layer except the player's.
        int weaponMask = ~(1 << PlayerLayer);

        // Made as a prefab, so it is not added to the scene's objects and stays out of the scene
        // until Instantiate copies it in.
        GameObject missile = new GameObject("HomingMissile", true);
        missile.AddComponent<PlayerMissile>();
        Sphere(missile, 0.5f, true);
        PlayerStats stats = new GameObject("PlayerStats").AddComponent<PlayerStats>();
        stats.playerHomingMissile = missile;
        stats.miniMissile = new GameObject("MiniMissile", true);

        // Layer 8 puts both of the player's spheres outside weaponMask, so the laser and sensor
        // queries given that mask leave the player out.
        player = new GameObject("Player") { tag = "Player", layer = PlayerLayer };
        player.AddComponent<Rigidbody>();
        Sphere(player, 1, false);
        Sphere(player, 12, true);
        // Player.Awake looks up PlayerMovement and PlayerCombat, so both must be on this object
        // before it wakes; they are added below in the same Build.
        player.AddComponent<Player>();
        player.AddComponent<Health>();

        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.swimForce = 500;
        movement.sprintForce = 1000;
        movement.sprintModifier = 500;
        movement.yawForce = 50;
        movement.pitchForce = 50;
        movement.rollForce = 50;
        movement.freezeTimeMs = 3;

        // The fire point starts 1.2 along +z from the player's centre, just past the radius-1 body
        // sphere, and is both the ray origin and the machine gun's muzzle.
        Transform firePoint = Child("FirePoint", new Vector3(0, 0, 1.2f)).transform;
        PlayerCombat combat = player.AddComponent<PlayerCombat>();
        combat.msBetweenAttacks = 500;
        combat.attackRayOrigin = firePoint;
        combat.machineGunFirePoint = firePoint;
        combat.attackParticles = player.AddComponent<ParticleSystem>();
        combat.laserCollisionMask = weaponMask;
        combat.laserLines = new[] { Line("Laser"), Line("Laser"), Line("Laser") };
        combat.effects = new[] { Tracer(firePoint), Tracer(firePoint) };
        combat.miniMissile = stats.miniMissile;

        PlayerSensor sensor = player.AddComponent<PlayerSensor>();
        sensor.defaultSensorRadius = 5;
        sensor.maxSensorRadius = 50;
        sensor.pulseSpeed = 15;
        sensor.sensorCollisionMask = weaponMask;

        GameObject scanner = Child("Scanner", new Vector3());
        scanner.layer = PlayerLayer;
        Sphere(scanner, 0.1f, true);
        // The scanner's 0.1 trigger sits at the player's centre on the player's layer; ScanTests
        // expect a scan to grow this radius and put it back to 0.1.
        scanner.AddComponent<Scan>().scanBallPrefab = new GameObject("ScanBall", true);

        healthBar = new GameObject("HealthBar") { tag = "HealthBar" }.AddComponent<Slider>();
        energyBar = new GameObject("EnergyBar") { tag = "EnergyBar" }.AddComponent<Slider>();
        new GameObject("HUD").AddComponent<UiController>();

        cameraObject = new GameObject("Camera");
        // The camera starts 10 above and 5 behind the player at the origin; PlayerTests check that
        // TopDownCamera closes on its target plus the offset it starts with.
        cameraObject.transform.position = new Vector3(0, 10, -5);
        TopDownCamera follow = cameraObject.AddComponent<TopDownCamera>();
        follow.target = player.transform;
        follow.moveSpeed = 5;

        enemies = new[] { Enemy("Enemy1", new Vector3(0, 0, 10)), Enemy("Enemy2", new Vector3(3, 0, 14)), Enemy("Enemy3", new Vector3(-3, 0, 18)) };
        Box(RewardBox.Rarity.Common, new Vector3(0, 0, -5), Pickup.Pickups.LaserGun);
        Box(RewardBox.Rarity.Rare, new Vector3(5, 0, 0), Pickup.Pickups.RocketGun);
    }

    static void Sphere(GameObject owner, float radius, bool trigger)
    {
        SphereCollider sphere = owner.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
    }

    static GameObject Child(string name, Vector3 offset)
    {
        GameObject child = new GameObject(name);
        // The offset is added in world space and is not turned by the player's rotation; the child
        // is placed first, and the parent setter then keeps that world position.
        child.transform.position = player.transform.position + offset;
        child.transform.parent = player.transform;
        return child;
    }

    static LineRenderer Line(string name)
    {
        LineRenderer line = Child(name, new Vector3()).AddComponent<LineRenderer>();
        line.enabled = false;
        return line;
    }

    static PlayerCombat.MachineGunEffect Tracer(Transform firePoint) =>
        new PlayerCombat.MachineGunEffect { position = firePoint, line = Line("Tracer"), offTimer = 0.1f };

    static GameObject Enemy(string name, Vector3 position)
    {
        GameObject enemy = new GameObject(name) { tag = "Enemy" };
        enemy.transform.position = position;
        enemy.AddComponent<Health>();
        enemy.AddComponent<VisionManager>();
        Sphere(enemy, 1, false);
        // Enemies start hidden; ScanTests expect a scan to enable this renderer.
        enemy.AddComponent<MeshRenderer>().enabled = false;
        return enemy;
    }

    static void Box(RewardBox.Rarity rarity, Vector3 position, Pickup.Pickups reward)
    {
        GameObject pickup = new GameObject(reward + "Pickup", true);
        pickup.AddComponent<Pickup>().pickupType = reward;
        Sphere(pickup, 0.5f, false);

        GameObject box = new GameObject(rarity + "Box") { tag = "RewardBox" };
        box.transform.position = position;
        Sphere(box, 1, false);
        RewardBox rewardBox = box.AddComponent<RewardBox>();
        rewardBox.boxRarity = rarity;
        // The same pickup prefab is in both lists, so the box gives that pickup whichever list its
        // rarity selects.
        rewardBox.commonRewards = new[] { pickup };
        rewardBox.rareRewards = new[] { pickup };
    }
}
