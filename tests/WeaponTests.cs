/*
 * Checks each PlayerCombat weapon, pickups and reward boxes by running engine ticks through
 * Game.Run, optionally with Fire1 held. Results are read from Health values, laser lines and
 * Engine.objects afterwards. Weapon tests start from Game.Load's level and its Level.enemies,
 * while pickup and box tests build bare bodies after Game.Clear.
 */
using Assets.Code;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    static Health EnemyHealth(int index) => Level.enemies[index].GetComponent<Health>();

    [Fact]
    public void MachineGunTakesFiveFromTheEnemyOnItsRayNotAgainBefore170MsAndDestroysItAtZero()
    {
        Game.Load();
        EnemyHealth(0).currentHealth = 10;
        Game.Run(2, "Fire1");
        Assert.Equal(5, EnemyHealth(0).currentHealth);
        // The eight further held ticks fall inside the cooldown, so health stays at 5; the
        // eleventh tick fires again, and 5 minus 5 destroys the enemy.
        Game.Run(8, "Fire1");
        Assert.Equal(5, EnemyHealth(0).currentHealth);
        Game.Run(1, "Fire1");
        Assert.True(Level.enemies[0] == null);
        // Enemy 1 is off the ray and keeps full health.
        Assert.Equal(100, EnemyHealth(1).currentHealth);
    }

    [Fact]
    public void LaserDrawsBeamsToThreeCollidersInRangeAndTakesOneATick()
    {
        Game.Load();
        PlayerStats.weaponType = PlayerStats.Weapons.LASER;
        // This fourth Health at z 25 stays at 100 throughout, unlike the three level enemies.
        Health fourth = Game.Body("Enemy", new Vector3(0, 0, 25)).AddComponent<Health>();
        PlayerCombat combat = Level.player.GetComponent<PlayerCombat>();
        Game.Run(2, "Fire1");
        Assert.All(combat.laserLines, line => Assert.True(line.enabled));
        // The first beam ends at the point on enemy 0's collider nearest the ray origin, not at
        // the enemy's centre.
        Assert.Equal(Level.enemies[0].GetComponent<SphereCollider>().ClosestPoint(combat.attackRayOrigin.position), combat.laserLines[0].GetPosition(1));
        Assert.All(Level.enemies, enemy => Assert.Equal(99, enemy.GetComponent<Health>().currentHealth));
        // Nine more held ticks do no further damage; two ticks after that take one more from each
        // enemy.
        Game.Run(9, "Fire1");
        Assert.Equal(99, EnemyHealth(0).currentHealth);
        Game.Run(2, "Fire1");
        Assert.All(Level.enemies, enemy => Assert.Equal(98, enemy.GetComponent<Health>().currentHealth));
        Assert.Equal(100, fourth.currentHealth);
        // One tick without Fire1 switches every beam off.
        Game.Run(1);
        Assert.All(combat.laserLines, line => Assert.False(line.enabled));
    }

    [Fact]
    public void MissileFliesToTheNearestEnemyTakesTenAndIsGone()
    {
        Game.Load();
        PlayerStats.weaponType = PlayerStats.Weapons.MISSILE;
        // Moving enemy 0 to z 30 leaves enemy 1 as the nearest target.
        Level.enemies[0].transform.position = new Vector3(0, 0, 30);
        Game.Run(2, "Fire1");
        Assert.Contains(Engine.objects, o => o.GetComponent<PlayerMissile>());
        Game.Run(150);
        Assert.Equal(90, EnemyHealth(1).currentHealth);
        Assert.Equal(100, EnemyHealth(0).currentHealth);
        Assert.Equal(100, EnemyHealth(2).currentHealth);
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<PlayerMissile>());
    }

    [Fact]
    public void StandardWeaponPlaysItsParticlesAndReachesTheEnemiesInItsCone()
    {
        Game.Load();
        PlayerStats.weaponType = PlayerStats.Weapons.STANDARD;
        // The cone does no damage, so only an enemy already at 0 shows that it was reached.
        EnemyHealth(0).currentHealth = 0;
        EnemyHealth(1).currentHealth = 0;
        Game.Run(2, "Fire1");
        Assert.True(Level.player.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Level.enemies[0] == null);
        // Enemy 1 is also at 0 but survives, so it lies outside the cone.
        Assert.False(Level.enemies[1] == null);
    }

    [Fact]
    public void APlayerThatSwimsIntoAPickupTakesItsWeapon()
    {
        Game.Clear();
        GameObject pickup = Game.Body("Untagged", new Vector3());
        pickup.AddComponent<Pickup>().pickupType = Pickup.Pickups.RocketGun;
        // A force of 500 along z carries the player from z -3 into the pickup within twelve ticks,
        // and RocketGun maps to MISSILE.
        Game.Body("Player", new Vector3(0, 0, -3)).AddComponent<Rigidbody>().AddForce(new Vector3(0, 0, 500));
        Game.Run(12);
        Assert.Equal(PlayerStats.Weapons.MISSILE, PlayerStats.weaponType);
        Assert.True(pickup == null);
    }

    [Fact]
    public void APickupThatTouchesAnythingElseIsGoneAndTheWeaponStays()
    {
        Game.Clear();
        GameObject pickup = Game.Body("Untagged", new Vector3());
        pickup.AddComponent<Pickup>().pickupType = Pickup.Pickups.LaserGun;
        // The wall sits 0.5 along x, and one tick is enough for the contact to remove the pickup.
        Game.Body("Wall", new Vector3(0.5f, 0, 0));
        Game.Run(1);
        Assert.Equal(PlayerStats.Weapons.MACHINEGUN, PlayerStats.weaponType);
        Assert.True(pickup == null);
    }

    [Fact]
    public void OpeningABoxPutsARewardOfItsRarityWhereTheBoxWas()
    {
        Game.Clear();
        RewardBox box = Game.Body("RewardBox", new Vector3(2, 0, 0)).AddComponent<RewardBox>();
        box.boxRarity = RewardBox.Rarity.Rare;
        box.commonRewards = new[] { new GameObject("Common", true) };
        box.rareRewards = new[] { new GameObject("Rare", true) };
        box.Open();
        Game.Run(1);
        Assert.True(box == null);
        // Only the clone remains in Engine.objects; it is named after the rare template and placed
        // at the box's position.
        GameObject reward = Assert.Single(Engine.objects);
        Assert.Equal("Rare(Clone)", reward.name);
        Assert.Equal(new Vector3(2, 0, 0), reward.transform.position);
    }
}
