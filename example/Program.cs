// The host's part of the Unity player, which can't run here. It holds the game's scenes,
// made in code with just the objects that their scripts look up, and plays the game once through the
// stand-in engine (stubs/UnityEngine), from the main menu to the credits and back.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registers six scene builders, loads the first, and then plays the game through by hand. It sets
/// Input axes and keys, sends OnMouseDown and OnTriggerEnter messages in place of clicks and
/// physics contacts, and steps the engine in 0.02 s frames through Play, which prints each watched
/// value after it changes. A scene load waits for the end of a frame, so each builder runs inside
/// some Play call, and only then does it fill the static fields that Main goes on to use. A load
/// replaces those fields with the new scene's objects, and the process exits with 0 only if the
/// game asked to quit.
/// </summary>
static class Program
{
    /// <summary>
    /// Filled by the scene builders when their scene loads; a field is null until its scene is
    /// built, and keeps pointing at an object the next load destroys until a later builder
    /// overwrites it.
    /// </summary>
    static MainMenuScript menu;
    static CryochamberSelectPyro chamber;
    static DocContWalk doctor;
    static Component exit;
    /// <summary>
    /// me is the body whose collider Near sends, bullet is the current scene's bullet that guns
    /// clone, and lastShot is the shot Hit has already reported.
    /// </summary>
    static GameObject me, bullet, pickup, lastShot;
    static Text dialogue, ammo, bossHp;
    static PlayerProperties player;
    static ChangeWeapon arms;
    static SoldierScript soldier;
    static ShahidScript shahid;
    static BossProperties boss;
    /// <summary>
    /// Indexed by build index, so its order must match the AddScene calls in Main; Watch prints the
    /// active one.
    /// </summary>
    static readonly string[] scenes = { "main menu", "intro", "cryochamber", "bunker", "boss fight", "ending" };
    /// <summary>
    /// Last text shown per label, so Show prints a label only when its value changes.
    /// </summary>
    static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

    static int Main()
    {
        SceneManager.AddScene(MainMenu);
        SceneManager.AddScene(Intro);
        SceneManager.AddScene(Cryochamber);
        SceneManager.AddScene(Bunker);
        SceneManager.AddScene(BossFight);
        SceneManager.AddScene(Ending);
        // Only marks scene 0 as pending; the main menu is built during the first stepped frame, so
        // menu is null until Play runs.
        SceneManager.LoadScene(0);
        Play(0.1f);

        Say("clicks Start");
        // Asks for build index 1, the intro, whose builder runs inside the next Play.
        menu.LoadSceneGame();
        Say("waits out the intro");
        // The intro loads the next scene after 80 s, as the flow tests check, so 81 s (4050
        // frames) leaves a margin before the chamber is clicked.
        Play(81);
        Say("clicks Pyro's cryochamber");
        // Sent directly in place of a mouse click; choosing Pyro turns on its MouseLook and
        // MoveScript.
        chamber.gameObject.SendMessage("OnMouseDown");
        Say("walks and turns");
        // Forward and a turn held together for 50 frames; the next lines print where that left the
        // character.
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Mouse X", 0.9f);
        Play(1);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Mouse X", 0);
        Say("stands at " + me.transform.position + ", facing " + me.transform.forward);
        Say("talks to the doctor");
        Near(doctor);
        // Six lines of dialogue plus a seventh press that lets the player go; presses 2.1 s apart
        // clear the roughly 2 s the doctor waits between lines, so none is ignored.
        for (int i = 0; i < 7; i++)
        {
            Tap(KeyCode.E);
            Play(2.1f);
        }
        Say("presses E at the exit");
        Near(exit);
        // The load runs at the end of Tap's first frame, so the bunker's objects, arms and pickup
        // among them, exist from the next line on.
        Tap(KeyCode.E);

        Say("fires the handgun");
        // Fires the chosen character's handgun, the weapon held at the start.
        Click();
        Say("picks up the shotgun");
        // Touching the pickup shows the prompt; the E tap then takes the shotgun, which unlocks
        // key 3.
        arms.gameObject.SendMessage("OnTriggerEnter", pickup.GetComponent<Collider>());
        Tap(KeyCode.E);
        Say("takes it with 3 and fires");
        Tap(KeyCode.Alpha3);
        Click();
        Say("waits until no bullet is left in the air");
        // Shots last about 2 s, so after this wait the tag lookup in Hit can find only the bullet
        // template or a flame shot fired at the soldier.
        Play(2);
        Say("takes the flamethrower with 5 and burns the soldier dead");
        Tap(KeyCode.Alpha5);
        Input.PressMouse(0);
        // Each frame with the mouse held may fire a flame shot, and Hit reports the newest
        // unreported one entering the soldier; the loop ends when the soldier is destroyed and
        // compares equal to null.
        while (soldier != null)
        {
            Play(0.02f);
            Hit(soldier);
        }
        Input.ReleaseMouse(0);
        Say("walks up to the shahid");
        Input.SetAxis("Vertical", 1);
        // Walks forward with no other input; the loop ends only once the shahid is destroyed.
        while (shahid != null)
        {
            Play(0.02f);
        }
        Input.SetAxis("Vertical", 0);
        Say("presses E at the exit");
        Near(exit);
        Tap(KeyCode.E);

        Say("lets Msqt-0 come close and punch");
        // The boss fight loaded during the previous Tap; these frames give Msqt-0 time to act
        // before the punch.
        Play(0.6f);
        Animator swing = boss.GetComponent<Animator>();
        // Putting the Animator through attack and then done, one frame each, is what the boss's
        // script takes as a landed punch; the boss tests see 20 hp lost per pass.
        swing.Play("attack");
        Play(0.02f);
        swing.Play("done");
        Play(0.02f);
        Say("shoots Msqt-0 with the plasma gun");
        // Each click fires the plasma gun on the chosen character, and Hit reports that shot
        // entering the boss; bullets in this scene have power 100.
        while (boss.hp > 0)
        {
            Click();
            Hit(boss);
        }
        Say("watches the ending and the credits");
        // The ending's timeline returns to the main menu at about 63 s, so after 65 s menu refers
        // to the rebuilt menu's script.
        Play(65);
        Say("quits");
        // Sets Application.quitRequested, which decides the exit code below.
        menu.QuitGame();
        Play(0.02f);
        Console.WriteLine(Application.quitRequested ? "The game has quit." : "The game is still running.");
        // 0 when the game asked to quit, 1 otherwise.
        return Application.quitRequested ? 0 : 1;
    }

    static void MainMenu()
    {
        menu = Make<MainMenuScript>("main menu");
        // Fill gives the menu's object fields, such as its controls panel, fresh objects.
        Fill(menu);
    }

    static void Intro()
    {
        Fill(Make<LogoSet>("intro"));
    }

    static void Cryochamber()
    {
        // Tagged importantCube; the flow tests show this cube outliving later scene loads and
        // holding the chosen face.
        Fill(Make<Global>("importantCube", "importantCube"));
        chamber = Make<CryochamberSelectPyro>("Pyro's cryochamber");
        // me is Pyro in this scene whichever character is chosen, so Near here always sends Pyro's
        // collider.
        chamber.pyro = me = Sleeper("pyro");
        Fill(chamber);
        // Built so that both chambers exist, but the run never clicks this one.
        CryochamberSelectHeavy other = Make<CryochamberSelectHeavy>("Heavy's cryochamber");
        other.heavy = Sleeper("heavy");
        Fill(other);
        doctor = Make<DocContWalk>("doctor");
        // dialogue is the text that Watch prints as the doctor's lines.
        doctor.text = dialogue = Make<Text>("dialogue");
        Fill(doctor);
        exit = Make<FinishScene>("exit");
        Fill(exit);
    }

    // A character asleep in its cryochamber: it can't walk or look until chosen.
    static GameObject Sleeper(string name)
    {
        // Tagged Player and given a BoxCollider so that Near has a collider to send to triggers.
        GameObject character = Make<BoxCollider>(name, "Player").gameObject;
        character.AddComponent<MouseLook>().enabled = false;
        character.AddComponent<MoveScript>().enabled = false;
        return character;
    }

    static void Bunker()
    {
        Make<FindWhoChar>("hud").face = Make<Image>("face");
        ammo = Make<Text>("ammo");
        // Made before the characters, because Gun reads the static bullet when arming them.
        bullet = Bullet(20);
        soldier = Make<SoldierScript>("soldier");
        // Soldier at z -30 and shahid at z 40; both agents stop 1.5 units short of their
        // destination.
        soldier.transform.position = new Vector3(0, 0, -30);
        soldier.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        shahid = Make<ShahidScript>("shahid");
        shahid.transform.position = new Vector3(0, 0, 40);
        shahid.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        ShooterScript shooter = Make<ShooterScript>("shooter");
        shooter.transform.position = new Vector3(20, 0, 0);
        // Its collider is the one sent to the chosen character's ChangeWeapon to offer the
        // shotgun.
        pickup = Make<BoxCollider>("shotgun pickup", "Shotgun").gameObject;
        // Both characters get a full kit; the level start scripts then keep only the chosen one,
        // as the play tests check.
        foreach (bool pyro in new[] { true, false })
        {
            PlayerProperties character = Fighter(pyro ? "pyro" : "heavy");
            character.gameObject.AddComponent<MoveScript>();
            // dynamic because the two level start types share these field names; both get the same
            // three enemies.
            dynamic start = pyro ? character.gameObject.AddComponent<LevelStartPyroNormal>() : character.gameObject.AddComponent<LevelStartHeavyNormal>();
            start.enemy1 = soldier.gameObject;
            start.enemy2 = shahid.gameObject;
            start.enemy3 = shooter.gameObject;
            ChangeWeapon weapons = character.gameObject.AddComponent<ChangeWeapon>();
            // The handgun runs the rifle's fire script as well.
            weapons.HG = Gun<FirescriptAR>(Held("handgun", character));
            weapons.AR = Gun<FirescriptAR>(Held("rifle", character));
            weapons.SG = Gun<FirescriptSG>(Held("shotgun", character));
            weapons.PG = Gun<FirescriptPG>(Held("plasma gun", character));
            // The ultimate follows the character: a flamethrower for Pyro, a minigun for Heavy.
            weapons.UltWeapon = pyro ? Gun<FirescriptFT>(Held("flamethrower", character)) : Gun<FirescriptMG>(Held("minigun", character));
            weapons.shotgunPickup = pickup;
            // Fill comes last so the weapons assigned above are kept; it supplies the cameras and
            // other fields still empty.
            Fill(weapons);
            // True for Pyro when pers is 1 and for Heavy otherwise, so arms ends up as the chosen
            // character's kit.
            if (pyro == (Global.pers == 1))
            {
                arms = weapons;
            }
        }
        exit = Make<FinishSceneBunker>("exit");
        Fill(exit);
    }

    static void BossFight()
    {
        Make<FindWhoChar>("hud").face = Make<Image>("face");
        ammo = Make<Text>("ammo");
        // Power 100 against the bunker's 20; made before the characters are armed, since Gun reads
        // it.
        bullet = Bullet(100);
        // An object at the origin, where the level start places the chosen character.
        GameObject empty = new GameObject("empty");
        BossScript msqt = Make<BossScript>("Msqt-0");
        // Msqt-0 starts 8 units along z; its agent stops 2 units short of its destination.
        msqt.transform.position = new Vector3(0, 0, 8);
        msqt.gameObject.AddComponent<Animator>();
        msqt.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        boss = msqt.gameObject.AddComponent<BossProperties>();
        boss.hpBossStat = bossHp = Make<Text>("boss hp");
        LaserScript laser = Make<LaserScript>("laser");
        // The laser draws a line from the boss to the target object, which follows whichever
        // character is chosen.
        laser.gameObject.AddComponent<LineRenderer>();
        laser.startPoint = msqt.transform;
        msqt.laserBeam = laser.gameObject;
        ChangeLaserPosition target = Make<ChangeLaserPosition>("laser target");
        laser.endPoint = target.transform;
        foreach (bool pyro in new[] { true, false })
        {
            PlayerProperties character = Fighter(pyro ? "pyro" : "heavy");
            // No ChangeWeapon here: the plasma gun sits on the character itself, so Click fires it
            // directly.
            Gun<FirescriptPG>(character.gameObject);
            dynamic start = pyro ? character.gameObject.AddComponent<LevelStartPyro>() : character.gameObject.AddComponent<LevelStartHeavy>();
            start.empty = empty;
            start.enemy = msqt.gameObject;
            if (pyro)
            {
                target.pyro = character.gameObject;
            }
            else
            {
                target.heavy = character.gameObject;
            }
        }
        // Watches Msqt-0 so the level can end once it dies.
        Make<BossDeathScript>("level end").msqt = msqt.gameObject;
    }

    static void Ending()
    {
        LastCutsceneScript ending = Make<LastCutsceneScript>("ending");
        // The logo and text that the ending's timeline shows; Fill supplies its other actors.
        ending.canvas = Make<Image>("logo").gameObject;
        ending.text = dialogue = Make<Text>("dialogue");
        Fill(ending);
    }

    // A character in a level: its hp, and the chosen one is the one the player plays.
    static PlayerProperties Fighter(string name)
    {
        PlayerProperties character = Make<PlayerProperties>(name, "Player");
        character.gameObject.AddComponent<BoxCollider>();
        // pers 1 makes Pyro the player, and any other value Heavy.
        if (name == (Global.pers == 1 ? "pyro" : "heavy"))
        {
            player = character;
            me = character.gameObject;
        }
        return character;
    }

    static GameObject Held(string name, Component character)
    {
        GameObject weapon = new GameObject(name);
        // Parented to the character that holds it.
        weapon.transform.parent = character.transform;
        return weapon;
    }

    static GameObject Gun<T>(GameObject holder) where T : MonoBehaviour, new()
    {
        // dynamic because the gun scripts share these field names; every gun clones the current
        // scene's bullet.
        dynamic gun = holder.AddComponent<T>();
        gun.Bullet = bullet;
        gun.ammoStat = ammo;
        Fill(gun);
        return holder;
    }

    // The bullet that the guns clone.
    static GameObject Bullet(int power)
    {
        // Tagged bullet so that Hit can find the shots cloned from it; the Rigidbody carries their
        // velocity.
        BulletScript shot = Make<BulletScript>("bullet", "bullet");
        shot.power = power;
        shot.gameObject.AddComponent<Rigidbody>();
        shot.gameObject.AddComponent<BoxCollider>();
        return shot.gameObject;
    }

    static T Make<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go.AddComponent<T>();
    }

    // Gives each object field that the scene leaves empty a plain object of its type, as a scene holds one.
    static void Fill(Component script)
    {
        // GetFields returns only public fields; statics and fields the builder already set are
        // skipped, so a builder must assign its own objects before calling Fill.
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            Type type = field.FieldType;
            if (field.IsStatic || field.GetValue(script) != null)
            {
                continue;
            }
            if (type == typeof(GameObject))
            {
                // Each filled object gets an Animator, so scripts that drive that object's
                // Animator find one.
                field.SetValue(script, Make<Animator>(field.Name).gameObject);
            }
            else if (type == typeof(Sprite))
            {
                field.SetValue(script, new Sprite());
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // Any other component type gets its own new object through the generic
                // AddComponent; fields of other types, such as numbers and strings, are left as
                // they are.
                MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type);
                field.SetValue(script, add.Invoke(new GameObject(field.Name), null));
            }
        }
    }

    // Steps frames, printing what the player sees change.
    static void Play(float seconds)
    {
        // Rounds to whole 0.02 s frames: Play(2.1f) runs 105 frames, and Play(0.02f) exactly one.
        for (int frame = (int)MathF.Round(seconds / 0.02f); frame > 0; frame--)
        {
            Engine.Step(0.02f);
            Watch();
        }
    }

    static void Watch()
    {
        Show("scene", scenes[SceneManager.GetActiveScene().buildIndex]);
        Show("the doctor says", dialogue?.text);
        Show("HUD", ammo?.text);
        Show("player's hp", player?.hp);
        Show("Msqt-0's hp", bossHp?.text);
    }

    static void Show(string what, object value)
    {
        string now = value?.ToString();
        // Prints only a non-null value that differs from the last one; a null is still recorded,
        // so a value that reappears prints again. For example, "ammo =15" twice in a row prints
        // once.
        if (now != null && (!seen.TryGetValue(what, out string was) || was != now))
        {
            Console.WriteLine("  [" + what + "] " + now);
        }
        seen[what] = now;
    }

    static void Say(string what)
    {
        Console.WriteLine("> the player " + what);
    }

    static void Tap(KeyCode key)
    {
        Input.Press(key);
        // One frame with the key held and one after its release, so each tap takes 0.04 s.
        Play(0.02f);
        Input.Release(key);
        Play(0.02f);
    }

    static void Click()
    {
        Input.PressMouse(0);
        Play(0.02f);
        Input.ReleaseMouse(0);
        Play(0.02f);
    }

    static void Near(Component target)
    {
        // Sends me's collider, so the trigger reacts as if the player had walked in.
        target.gameObject.SendMessage("OnTriggerEnter", me.GetComponent<Collider>());
    }

    // What the physics would report: the newest bullet, once, enters the target.
    static void Hit(Component target)
    {
        // The template bullet carries the same tag and is skipped, as is a shot already reported,
        // so each shot hits at most once.
        GameObject shot = GameObject.FindGameObjectWithTag("bullet");
        if (shot != bullet && shot != lastShot)
        {
            lastShot = shot;
            target.gameObject.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
            // A hit can change hp or text between frames, so the watched values are printed
            // straight away.
            Watch();
        }
    }
}
