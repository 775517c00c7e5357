/*
 * Builds the menu and gameplay scenes in code and registers each builder under its build index, so
 * that SceneManager.LoadScene can construct that scene's objects. Every object comes from Make,
 * which parents, places and activates it. The builders then add the game's components and fill
 * their public fields, and create the screens and dialogs that are opened later as inactive
 * objects. The gameplay builder wires the player car, its turret with two mini guns that share
 * inactive shell and hit-effect templates, and the level objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, each field set as the scene would set it. Art and sound are
/// blank placeholders with a name. Build order: 1 = menu, 2 = gameplay.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys must match the indexes passed to LoadScene; the host loads 1 first, and index 0 has no
    /// builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.buildSettings[1] = Menu;
        SceneManager.buildSettings[2] = Gameplay;
    }

    /// <summary>
    /// Position is local to the parent and is set after parenting: Turret at y 1 under PlayerCar at
    /// the origin sits at world (0, 1, 0).
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        // Applied last, after the object is named, parented and placed; true changes nothing for a
        // new object, which starts active.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Placeholder art and sound carry only a name, which show prints after sprite= or playing=.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };

    static void Menu()
    {
        var sound = Make("SoundManager");
        sound.AddComponent<AudioListener>();
        var manager = sound.AddComponent<SoundManager_Script>();
        manager.musicSource = sound.AddComponent<AudioSource>();
        manager.clickSource = sound.AddComponent<AudioSource>();
        manager.resultSource = sound.AddComponent<AudioSource>();
        manager.menuMusic = Sound("MenuMusic");
        manager.gameplayMusic = Sound("GameplayMusic");
        manager.buttonClick = Sound("Click");
        manager.levelFail = Sound("LevelFail");
        manager.levelComplete = Sound("LevelComplete");

        var menu = Make("MenuHandler").AddComponent<Menus_Script_Handler>();
        menu.loadingScreenObject = Make("Loading");
        GameObject main = menu.main_menu_screen = Make("MainMenu");
        menu.PlayButton = Make("PlayButton", main);
        menu.RemoveAdsButton = Make("RemoveAdsButton", main);
        menu.restore = Make("RestoreButton", main);
        menu.privacyButton = Make("PrivacyButton", main);
        menu.privacyButton.AddComponent<Image>();
        menu.aboutUsButton = Make("AboutUsButton", main);
        menu.unlockGameButton = Make("UnlockGameButton", main);

        // Starts hidden like the other objects made with active: false, and its children are
        // inactive in the hierarchy with it.
        GameObject selection = menu.level_selection = Make("LevelSelection", active: false);
        menu.unlockAllButton = Make("UnlockAllButton", selection);
        menu.rewardedAdsButton = Make("RewardedAdsButton", selection);
        menu.levelParent = Make("Levels", selection);
        // Five level buttons, Level1 to Level5, each with a child named Lock.
        for (int i = 1; i <= 5; i++) Make("Lock", Make("Level" + i, menu.levelParent));

        GameObject about = menu.aboutUs_Dialoug = Make("AboutUs", active: false);
        menu.aboutUs_Text_UI = Make("AboutUsText", about).AddComponent<Text>();
        menu.aboutUs_text = "Made by a small studio. Thanks for playing!";
        menu.aboutUsDialoug_InteractiveButtons = new[] { Make("FacebookButton", about), Make("YouTubeButton", about), Make("TwitterButton", about) };
        menu.fb_Link = "https://facebook.example/studio";
        menu.youTube_Link = "https://youtube.example/studio";
        menu.twitterLink = "https://twitter.example/studio";
        menu.gPlus_Link = "https://plus.example/studio";

        GameObject settings = menu.settings_Dialoug = Make("Settings", active: false);
        // Each quality button is an Image, paired with an ON and an OFF sprite set below.
        menu.lowButton = Make("Low", settings).AddComponent<Image>();
        menu.mediumButton = Make("Medium", settings).AddComponent<Image>();
        menu.highButton = Make("High", settings).AddComponent<Image>();
        menu.lowButton_ON = Art("LowOn");
        menu.lowButton_OFF = Art("LowOff");
        menu.mediumButton_ON = Art("MediumOn");
        menu.mediumButton_OFF = Art("MediumOff");
        menu.highButton_ON = Art("HighOn");
        menu.highButton_OFF = Art("HighOff");
        menu.volumeSilder_ref = Make("Volume", settings).AddComponent<Slider>();
        menu.musicSilder_ref = Make("Music", settings).AddComponent<Slider>();

        menu.unlockGameDilog = Make("UnlockGameDialog", active: false);
        menu.inAppSheet = Make("InAppSheet", active: false);
        menu.gssStore = true;
        // Both arrays have seven entries filled by the same index, so the sprite Privacy3 sits at
        // index 3.
        menu.privacyLinks = new string[7];
        menu.privacyImages = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            menu.privacyLinks[i] = "https://store" + i + ".example/privacy";
            menu.privacyImages[i] = Art("Privacy" + i);
        }
    }

    static void Gameplay()
    {
        var handler = Make("GameplayHandler").AddComponent<Gameplay_Script_Handler>();
        handler.objective_dailoug = Make("ObjectiveDialog", active: false);
        // The objective Text is a child of the hidden objective dialog, so it is active only when
        // the dialog is.
        handler.objectives = Make("ObjectiveText", handler.objective_dailoug).AddComponent<Text>();
        handler.gp_1 = Make("Steering");
        handler.gp_2 = Make("AutoAimButton");
        handler.gp_3 = Make("PauseButton");
        handler.loadingScreenObject = Make("Loading", active: false);
        handler.pause_dailoug = Make("PauseDialog", active: false);
        handler.level_fail = Make("LevelFailed", active: false);
        handler.level_complete = Make("LevelComplete", active: false);
        handler.rate_us_dialoug = Make("RateUs", active: false);

        var race = Make("RaceHandler").AddComponent<HR_GamePlayHandler>();
        // The helicopter is a child of the race handler's object and carries its own
        // HelicopeterHandler.
        race.helicopeter = Make("Helicopter", race.gameObject);
        race.helicopeter.AddComponent<HelicopeterHandler>();
        // Task counts per level are read at index level - 1: level 4 reads index 3, which is 2.
        // The backup starts equal, holding the starting counts.
        race.levelBaseTaskCount = new[] { 1, 2, 1, 2, 1 };
        race.levelBaseTaskCountBackup = new[] { 1, 2, 1, 2, 1 };
        race.enemyCounter = Make("EnemyCounter").AddComponent<Text>();

        // The templates sit under an inactive parent, so they are inactive in the hierarchy and
        // show skips them.
        var prefabs = Make("Prefabs", active: false);
        var shell = Make("Shell", prefabs);
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<ShellRemover_Handler>();
        var hitEffect = Make("HitEffect", prefabs);

        var car = Make("PlayerCar");
        // This and the Traffic and Criminal tags are the strings FindGameObjectWithTag and
        // CompareTag match against.
        car.tag = "Player";
        var controller = car.AddComponent<RCC_CarControllerV3>();
        var player = car.AddComponent<HR_PlayerHandler>();
        player.carController = controller;
        // The turret doubles as the player's gun object, one unit above the car.
        var turret = player._playerGun = Make("Turret", car, y: 1);
        // Two guns half a unit to each side of the turret; only the first has gunOne set.
        turret.AddComponent<WeaponSetupScript>().miniGuns = new[]
        {
            MiniGun("MiniGun1", turret, -0.5f, true, shell, hitEffect),
            MiniGun("MiniGun2", turret, 0.5f, false, shell, hitEffect)
        };
        var spring = car.AddComponent<SpringDamper>();
        // Spring target at (0, 2, 0) and tip at (0.5, 1.5, -0.5) relative to the car; the tip gets
        // its own Rigidbody.
        spring.Target = Make("AntennaTarget", car, y: 2).transform;
        var tip = Make("AntennaTip", car, x: 0.5f, y: 1.5f, z: -0.5f);
        spring.SpringObj = tip.transform;
        spring.SpringRB = tip.AddComponent<Rigidbody>();
        spring.SpringForce = 50;
        spring.Drag = 10;
        // RCC_SceneManager's Awake only sets Instance, so assigning the vehicle after AddComponent
        // is enough.
        Make("RCC").AddComponent<RCC_SceneManager>().activePlayerVehicle = controller;

        // Traffic stands at (0, 1, 30) with a radius-2 sphere collider.
        var traffic = Make("Traffic", y: 1, z: 30);
        traffic.tag = "Traffic";
        traffic.AddComponent<SphereCollider>().radius = 2;

        var fireButton = Make("FireButton");
        var fireControl = fireButton.AddComponent<fire_control_script>();
        // The EventTrigger is on the FireButton object itself, which is where the host's down and
        // up commands send pointer events.
        fireControl.event_obj = fireButton.AddComponent<EventTrigger>();
        fireControl.fire_button = fireButton;
        Make("BulletHole").AddComponent<DecalDestroyer>().lifeTime = 5;

        // The game numbers levels from 1 and uses the number as the child index: Level0 is a placeholder.
        handler.totalLevels_Parent = Make("Levels");
        // Six children, Level0 to Level5, so the child index equals the level number; all start
        // inactive.
        for (int i = 0; i <= 5; i++)
        {
            var level = Make("Level" + i, handler.totalLevels_Parent, false);
            var view = level.AddComponent<LevelViewModel_Handler>();
            view.objectiveText = "Level " + i + ": destroy the criminal car.";
            view.secObjective = new[] { "Level " + i + ": keep your fire off the traffic.", "Level " + i + ": the criminal car is escaping." };
            view.containsCutScene = i == 2;
            if (i > 0) CriminalCar(level, player);
        }
    }

    static MiniGunScript MiniGun(string name, GameObject turret, float x, bool gunOne, GameObject shell, GameObject hitEffect)
    {
        var gun = Make(name, turret, x: x);
        var script = gun.AddComponent<MiniGunScript>();
        gun.AddComponent<AudioSource>().clip = Sound("GunSound");
        // BarrelEnd sits 100 units out on the gun's local z axis; Start and Rotator sit 1 unit
        // out.
        Make("BarrelEnd", gun, z: 100);
        script.startPosition = Make("Start", gun, z: 1).transform;
        script.miniGun_FrontSideRotator = Make("Rotator", gun, z: 1);
        Make("MuzzleFlash", script.miniGun_FrontSideRotator).AddComponent<MeshRenderer>().enabled = false;
        script.bulletTracer = Make("Tracer", gun);
        script.bulletTracer.AddComponent<ParticleSystem>();
        // Both spawn fields point at the same ShellSpawn object, 0.2 above the gun.
        script.emptyShellSpawn_location = script.emptyShellSpawn_locationForGun2 = Make("ShellSpawn", gun, y: 0.2f);
        script.gunOne = gunOne;
        script.emptyshells = shell;
        script.fireParticle = hitEffect;
        script.robotObject = turret.transform;
        script.radius = 60;
        script.searchLayer = 1;
        return script;
    }

    static void CriminalCar(GameObject level, HR_PlayerHandler player)
    {
        // Placed relative to the level, which sits at the origin: world (15, 0, 30), fifteen units
        // to the side of the traffic car.
        var car = Make("CriminalCar", level, x: 15, z: 30);
        car.tag = "Criminal";
        car.layer = 8;
        car.AddComponent<Rigidbody>();
        car.AddComponent<SphereCollider>().radius = 2;
        var fire = car.AddComponent<fireHandler>();
        var model = Make("Model", car);
        fire.mainCarbody = Make("Body", model);
        Make("Lights", model);
        Make("Effects", car);
        fire.Explosion = Make("Explosion", car, false);
        var aim = Make("AimTarget", car);
        aim.layer = 13;
        // The aim target has a smaller collider (radius 0.5) than the car body (radius 2) and a
        // layer of its own.
        aim.AddComponent<SphereCollider>().radius = 0.5f;
        car.AddComponent<CriminalCarHandler>().enemyIndicator = Make("Indicator", car, false);
        var bar = Make("HealthBar", car, y: 3);
        fire.healthBar = Make("Fill", bar).AddComponent<Image>();
        fire.healthText = Make("HealthText", bar).AddComponent<Text>();
        fire.healthText.text = "100/100";
        // Every criminal car references the same player handler passed in from Gameplay.
        fire.playerHandler = player;
    }
}
