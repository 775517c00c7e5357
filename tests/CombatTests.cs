/*
 * Checks combat in a running level: each test starts a level from the menu with Play, drives it
 * with Do commands or exact frame counts through PlayerLoop.Run, then finds scene objects by name
 * and asserts on guns, shells, enemy health, the traffic failure, auto aim, the enemy indicator,
 * bullet-hole decals and an antenna's spring. GameTest's constructor clears saves and purchases
 * and shows the menu first, so a level above 1 needs unlockLevel raised before Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Looked up again on each read, so after Damage_PerHitFallsWithTheLevel reloads with Play(2)
    /// it reaches the new scene's car rather than a destroyed one.
    /// </summary>
    static fireHandler Criminal => Find("CriminalCar").GetComponent<fireHandler>();

    /// <summary>
    /// Relies on every hit lowering fillAmount; the Image clamp stops it at exactly 0, so at level
    /// 2's 0.00375 per hit this takes 267 calls (1 / 0.00375 ≈ 266.7).
    /// </summary>
    static void Break(fireHandler car)
    {
        while (car.healthBar.fillAmount > 0) car.FireGotHit();
    }

    [Fact]
    public void Fire_GunsFireOnceFound_ShellsFlyAndVanish_PointerUpStops()
    {
        Play(1);
        Do("MiniGun1 AutoAimPressed", "down FireButton");
        MiniGunScript[] guns = Find("Turret").GetComponent<WeaponSetupScript>().miniGuns;
        // Right after aiming and pressing fire no gun fires yet; firing, its sound, tracer and
        // muzzle mesh only show within the next second.
        Assert.DoesNotContain(guns, gun => gun.firing);
        Do("wait 1");
        GameObject shell = Find("Shell(Clone)");
        Vector3 spawned = shell.transform.position;
        foreach (MiniGunScript gun in guns)
        {
            Assert.True(gun.firing && gun.GetComponent<AudioSource>().isPlaying);
            Assert.True(gun.bulletTracer.GetComponent<ParticleSystem>().emission.enabled);
            Assert.True(gun.miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);
        }
        Do("wait 0.2");
        Assert.NotEqual(spawned, shell.transform.position);
        Do("up FireButton", "wait 0.5");
        // A destroyed object converts to false, so this proves the shell found at least 0.7 s
        // earlier is gone once the button has been up 0.5 s.
        Assert.False(shell);
        Assert.False(Active("Shell(Clone)"));
        foreach (MiniGunScript gun in guns)
        {
            Assert.False(gun.firing || gun.GetComponent<AudioSource>().isPlaying);
            Assert.False(gun.bulletTracer.GetComponent<ParticleSystem>().emission.enabled);
            Assert.False(gun.miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);
        }
    }

    [Fact]
    public void Damage_HitsLowerHealth_BrokenCarExplodesAndReturns7sLater_LastOneCompletes()
    {
        PlayerPrefs.SetInt("unlockLevel", 2);
        Play(2);
        fireHandler car = Criminal;
        Do("wait 1", "MiniGun1 AutoAimPressed", "down FireButton", "wait 1");
        // One second of fire must leave the car damaged but not broken; the text truncates, so a
        // fill of 0.6253 reads "62/100".
        Assert.InRange(car.healthBar.fillAmount, 0.01f, 0.99f);
        Assert.Equal((int)(car.healthBar.fillAmount * 100) + "/100", car.healthText.text);
        Do("wait 2");
        Assert.Equal("0/100", car.healthText.text);
        Assert.True(car.Explosion.activeSelf);
        Assert.False(Active("Helicopter") || Active("HealthBar"));
        Do("wait 1.5");
        // The fire button stays held from here on, so the car that comes back 7 s later keeps
        // taking hits until its second break shows LevelComplete.
        Assert.Equal("1 / 2", HR_GamePlayHandler.Instance.enemyCounter.text);
        Assert.False(car.mainCarbody.activeSelf || Active("LevelComplete"));
        Do("wait 7");
        Assert.True(car.mainCarbody.activeSelf && Active("Helicopter") && Active("HealthBar"));
        Assert.True(car.CompareTag("Criminal"));
        Assert.False(Active("LevelComplete"));
        Do("wait 4");
        Assert.True(Active("LevelComplete"));
        Assert.True(Find("PlayerCar").GetComponent<HR_PlayerHandler>().gameOver);
    }

    [Fact]
    public void Damage_PerHitFallsWithTheLevel()
    {
        PlayerPrefs.SetInt("unlockLevel", 2);
        Play(1);
        Criminal.FireGotHit();
        // Level 1 takes 0.004 per hit and level 2 0.00375, compared to 5 decimals; the first hit
        // leaves 0.996, which (int)(0.996 * 100) turns into "99/100".
        Assert.Equal(1 - 0.004f, Criminal.healthBar.fillAmount, 5);
        Assert.Equal("99/100", Criminal.healthText.text);
        Do("GameplayHandler home");
        Play(2);
        Criminal.FireGotHit();
        Assert.Equal(1 - 0.00375f, Criminal.healthBar.fillAmount, 5);
    }

    [Fact]
    public void Traffic_TenthHitByOneGunEndsTheRun()
    {
        Play(1);
        Do("wait 1", "down FireButton");
        // Run rounds seconds * 60 to a count of frames, so 8 / 60.0 runs exactly 8 frames and the
        // next call the 9th, pinning the failure to that frame.
        PlayerLoop.Run(8 / 60.0);
        Assert.False(Active("LevelFailed"));
        PlayerLoop.Run(1 / 60.0);
        Assert.True(Active("LevelFailed"));
        var player = Find("PlayerCar").GetComponent<HR_PlayerHandler>();
        Assert.True(player.gameOver);
        Assert.False(player.carController.canControl || player.carController.engineRunning);
    }

    [Fact]
    public void AutoAim_TurnsTurretToTheTarget_OrLogsNoneInRange()
    {
        Play(1);
        var gun = Find("MiniGun1").GetComponent<MiniGunScript>();
        Transform turret = Find("Turret").transform;
        // With radius 10 the target is out of range; a failed aim must leave the turret at
        // Vector3.forward.
        gun.radius = 10;
        Do("MiniGun1 AutoAimPressed");
        Assert.Contains("Enemy not in range", Log);
        Assert.Equal(Vector3.forward, turret.forward);
        gun.radius = 60;
        Transform traffic = Find("Traffic").transform;
        Vector3 road = traffic.position;
        // The traffic sphere placed halfway between gun and AimTarget lies on the Linecast between
        // them, which must report the sight blocked.
        traffic.position = (gun.transform.position + Find("AimTarget").transform.position) * 0.5f;
        Do("MiniGun1 AutoAimPressed");
        Assert.Contains("Sight is blocked", Log);
        Assert.Equal(Vector3.forward, turret.forward);
        traffic.position = road;
        Do("MiniGun1 AutoAimPressed");
        Vector3 toTarget = (Find("AimTarget").transform.position - turret.position).normalized;
        // Once the road is clear the turret must face the target to within 0.001.
        Assert.True((turret.forward - toTarget).magnitude < 0.001f);
    }

    [Fact]
    public void Indicator_On10sAfterTheCarAppears_OffWhileBroken_OnWhenBack()
    {
        PlayerPrefs.SetInt("unlockLevel", 2);
        Play(2);
        GameObject indicator = Find("CriminalCar").GetComponent<CriminalCarHandler>().enemyIndicator;
        // Play already waited 2.1 s, so the indicator is still off 9.9 s after the level was
        // chosen and on by 10.1 s.
        Do("wait 7.8");
        Assert.False(indicator.activeSelf);
        Do("wait 0.2");
        Assert.True(indicator.activeSelf);
        Break(Criminal);
        // Breaking the car hides the indicator at once; it is back 9 s later.
        Assert.False(indicator.activeSelf);
        Do("wait 9");
        Assert.True(indicator.activeSelf);
    }

    [Fact]
    public void Decal_VanishesAfterItsLifetime()
    {
        Play(1);
        GameObject decal = Find("BulletHole");
        // The hole exists 2.8 s after the loading screen passes and must be destroyed 0.2 s later.
        Do("wait 2.8");
        Assert.True(decal);
        Do("wait 0.2");
        Assert.False(decal);
    }

    [Fact]
    public void SpringDamper_PullsTheAntennaTipToItsTargetAndSettles()
    {
        // The loading wait of Play is left out, so the tip is checked before the spring has pulled
        // it in.
        Do("MenuHandler playButton", "MenuHandler PlayLevel 1");
        Transform tip = Find("AntennaTip").transform, target = Find("AntennaTarget").transform;
        Assert.True((tip.position - target.position).magnitude > 0.5f);
        Do("wait 3");
        Assert.True((tip.position - target.position).magnitude < 0.01f);
        Assert.True(tip.GetComponent<Rigidbody>().velocity.magnitude < 0.01f);
        tip.rotation = Quaternion.Euler(0, 90, 0);
        // The tip is turned 90° and moved about 0.707 away (0.5 on x, -0.5 on z), and must settle
        // within 3 s again.
        tip.position += new Vector3(0.5f, 0, -0.5f);
        Do("wait 3");
        Assert.True((tip.position - target.position).magnitude < 0.01f);
    }
}
