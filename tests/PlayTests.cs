/*
 * Checks play inside the levels. It covers which character a level start keeps, how enemies and
 * the boss hurt the player and die, how guns spend ammo and clone bullets, the cutscene before the
 * boss fight, the knife dialogue and weapon switching. Each test builds its objects by hand, often
 * through helpers that wire several scripts at once, then steps Engine and asserts on hp,
 * positions, Animator flags and the active build index. Global.pers picks the played character and
 * is set before anything is built.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Playing a level.
public class PlayTests : GameTest
{
    /// <summary>
    /// Set by BuildLevel; a scene reload runs it again and replaces these with the new objects.
    /// </summary>
    SoldierScript soldier;
    ShahidScript shahid;
    ShooterScript shooter;
    /// <summary>
    /// A soldier that no level start hands the player to; it must stay where it is.
    /// </summary>
    SoldierScript idle;
    PlayerProperties player;
    /// <summary>
    /// The character not chosen, which the level start is expected to destroy.
    /// </summary>
    GameObject other;

    // A level with the three enemies, an idle soldier that no one hands a player, and both characters.
    void BuildLevel<TPyro, THeavy>() where TPyro : MonoBehaviour, new() where THeavy : MonoBehaviour, new()
    {
        GameObject empty = new GameObject("empty");
        // The point where the canyon start places the chosen character.
        empty.transform.position = new Vector3(0, 0, 2);
        soldier = Make<SoldierScript>("soldier");
        soldier.transform.position = new Vector3(0, 0, 10);
        shahid = Make<ShahidScript>("shahid");
        shahid.transform.position = new Vector3(6, 0, 2);
        foreach (Component enemy in new Component[] { soldier, shahid })
        {
            // Both chasers run at speed 5 and stop 1.5 units from their target.
            NavMeshAgent agent = enemy.gameObject.AddComponent<NavMeshAgent>();
            agent.speed = 5;
            agent.stoppingDistance = 1.5f;
        }
        shooter = Make<ShooterScript>("shooter");
        shooter.transform.position = new Vector3(0, 0, -20);
        idle = Make<SoldierScript>("idle");
        idle.transform.position = new Vector3(0, 0, 3);
        idle.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        PlayerProperties pyro = Make<PlayerProperties>("pyro", "Player");
        PlayerProperties heavy = Make<PlayerProperties>("heavy", "Player");
        // dynamic because the Pyro and Heavy start types share these field names; both get the
        // same targets.
        foreach (dynamic start in new object[] { pyro.gameObject.AddComponent<TPyro>(), heavy.gameObject.AddComponent<THeavy>() })
        {
            start.empty = empty;
            start.enemy1 = soldier.gameObject;
            start.enemy2 = shahid.gameObject;
            start.enemy3 = shooter.gameObject;
        }
        // pers 1 plays Pyro, and any other value Heavy.
        player = Global.pers == 1 ? pyro : heavy;
        other = (Global.pers == 1 ? heavy : pyro).gameObject;
    }

    static BossScript Boss()
    {
        BossScript boss = Make<BossScript>("Msqt-0");
        boss.gameObject.AddComponent<Animator>();
        // An Animator for the attack states, an agent that stops 2 units short, hp shown as text,
        // and a laser line.
        boss.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        boss.gameObject.AddComponent<BossProperties>().hpBossStat = Make<Text>("boss hp");
        boss.laserBeam = Make<LineRenderer>("laser").gameObject;
        return boss;
    }

    [Fact]
    public void OnlyTheChosenCharacterStartsTheLevelAsTheEnemiesPlayer()
    {
        foreach (int pers in new[] { 1, 2 })
        {
            Global.pers = pers;
            foreach (bool canyon in new[] { true, false })
            {
                Engine.Reset();
                if (canyon)
                {
                    BuildLevel<LevelStartPyroCanion, LevelStartHeavyCanion>();
                }
                else
                {
                    BuildLevel<LevelStartPyroNormal, LevelStartHeavyNormal>();
                }
                // One frame is enough for the start scripts to run.
                Engine.Step(0.02f);
                Assert.True(other == null);
                // The canyon start moves the player to the empty at z 2; the normal start leaves
                // it at z 0.
                Assert.Equal(canyon ? 2f : 0f, player.transform.position.z);
                Assert.True(soldier.player == player.gameObject && shahid.player == player.gameObject && shooter.player == player.gameObject);
            }

            Engine.Reset();
            BossScript boss = Boss();
            GameObject empty = new GameObject("empty");
            empty.transform.position = new Vector3(0, 0, 2);
            LevelStartPyro pyro = Make<LevelStartPyro>("pyro");
            LevelStartHeavy heavy = Make<LevelStartHeavy>("heavy");
            // The boss level uses single-enemy starts, and both share the empty and the boss.
            pyro.empty = heavy.empty = empty;
            pyro.enemy = heavy.enemy = boss.gameObject;
            GameObject chosen = pers == 1 ? pyro.gameObject : heavy.gameObject;
            Engine.Step(0.02f);
            Assert.Same(chosen, boss.player);
            Assert.Equal(2f, chosen.transform.position.z);
            Assert.True(pers == 1 ? heavy == null : pyro == null);
        }
    }

    [Fact]
    public void EnemiesHurtTheChosenPlayerDieToBulletsAndItsDeathRestartsTheScene()
    {
        // Scene 1 is the canyon level, so the player's death can reload it.
        Global.pers = 1;
        SceneManager.AddScene(() => { });
        SceneManager.AddScene(BuildLevel<LevelStartPyroCanion, LevelStartHeavyCanion>);
        SceneManager.LoadScene(1);
        Engine.Step(0.02f);
        GameObject first = player.gameObject;
        Assert.Equal(2f, player.transform.position.z);
        Assert.Equal(95, player.hp);
        Assert.True(other == null);

        BulletScript bullet = Make<BulletScript>("bullet", "bullet");
        bullet.gameObject.AddComponent<BoxCollider>();
        bullet.power = 60;
        // A bullet with power 60 kills the shooter, and the bullet is destroyed along with it.
        shooter.gameObject.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
        Engine.Step(0.02f);
        Assert.True(shooter == null && bullet == null);

        // Within 1.5 s the shahid is gone, the soldier stands within its stopping distance and hp
        // has dropped from 95 to 35; the idle soldier has no player and has not moved.
        Engine.Run(1.5f);
        Assert.True(shahid == null);
        Assert.True((soldier.transform.position - player.transform.position).magnitude <= 1.5f);
        Assert.Equal(new Vector3(0, 0, 3), idle.transform.position);
        Assert.Equal(35, player.hp);
        // One more second next to the soldier costs another 10 hp.
        Engine.Run(1);
        Assert.Equal(25, player.hp);

        // At 5 hp, a second of the soldier's hits kills the player: its object is destroyed and
        // scene 1 reloads, so BuildLevel runs again and player is a fresh character at 95.
        player.hp = 5;
        Engine.Run(1);
        Assert.True(first == null);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(95, player.hp);
    }

    // Counts the bullets that the guns clone.
    class Shot : MonoBehaviour
    {
        /// <summary>
        /// Static, so it counts across all clones; tests zero it after the first frame so that only
        /// later shots count.
        /// </summary>
        public static int fired;

        void Awake()
        {
            fired++;
        }
    }

    static GameObject Bullet()
    {
        GameObject bullet = Make<BulletScript>("bullet", "bullet").gameObject;
        // The Rigidbody carries the velocity the gun gives each clone, and Shot counts each clone.
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Shot>();
        return bullet;
    }

    // A spawn at (1, 2, 3) facing +x.
    static GameObject Spawn()
    {
        GameObject spawn = new GameObject("spawn");
        spawn.transform.position = new Vector3(1, 2, 3);
        // A quarter turn about y moves forward from +z to +x, so shots fly along +x.
        spawn.transform.Rotate(0, 90, 0);
        return spawn;
    }

    static dynamic Loaded(MonoBehaviour gun, int ammo)
    {
        // dynamic because the single-shot and held guns share these fields.
        dynamic loaded = gun;
        loaded.Bullet = Bullet();
        loaded.BulletSpawn = Spawn();
        loaded.ammoStat = Make<Text>("ammo");
        loaded.ammo = ammo;
        return loaded;
    }

    [Fact]
    public void GunsCloneBulletsAtTheSpawnSpendAmmoAndRest()
    {
        foreach (bool plasma in new[] { false, true })
        {
            Engine.Reset();
            // One round in each gun.
            dynamic gun = Loaded(plasma ? Make<FirescriptPG>("plasma gun") : Make<FirescriptAR>("rifle"), 1);
            Engine.Step(0.02f);
            Shot.fired = 0;
            Click();
            GameObject shot = GameObject.FindGameObjectWithTag("bullet");
            Assert.Equal(1, Shot.fired);
            Assert.Equal(new Vector3(1, 2, 3), shot.transform.position);
            // The clone leaves from the spawn's position with the gun's speed along the spawn's
            // forward, +x.
            Assert.Equal((float)gun.speed, shot.GetComponent<Rigidbody>().velocity.x, 3);
            Assert.Equal("ammo =0", (string)gun.ammoStat.text);
            // With no ammo left, a second click clones nothing.
            Click();
            Assert.Equal(1, Shot.fired);
            // A shot lasts about 2 s: still there 1.9 s later, gone after 0.2 s more.
            Engine.Run(1.9f);
            Assert.False(shot == null);
            Engine.Run(0.2f);
            Assert.True(shot == null);
        }

        Engine.Reset();
        FirescriptSG shotgun = Make<FirescriptSG>("shotgun");
        shotgun.Bullet = Bullet();
        // One spawn serves all four barrels, so every pellet starts at the same point.
        shotgun.BulletSpawn1 = shotgun.BulletSpawn2 = shotgun.BulletSpawn3 = shotgun.BulletSpawn4 = Spawn();
        shotgun.ammoStat = Make<Text>("ammo");
        Engine.Step(0.02f);
        Shot.fired = 0;
        // One click clones four pellets and leaves 15 on the counter.
        Click();
        Assert.Equal(4, Shot.fired);
        Assert.Equal("ammo =15", shotgun.ammoStat.text);
        // An immediate second click fires nothing; after a second's rest, the shotgun fires four
        // more.
        Click();
        Assert.Equal(4, Shot.fired);
        Engine.Run(1);
        Click();
        Assert.Equal(8, Shot.fired);
    }

    [Fact]
    public void FlamethrowerAndMinigunFireWhileHeldUntilReleaseOrEmpty()
    {
        foreach (bool pyro in new[] { true, false })
        {
            Engine.Reset();
            dynamic gun = Loaded(pyro ? Make<FirescriptFT>("flamethrower") : Make<FirescriptMG>("minigun"), 3);
            ParticleSystem particles = Make<ParticleSystem>("particles");
            gun.ps = particles;
            Engine.Step(0.02f);
            Shot.fired = 0;
            Input.PressMouse(0);
            // Holding for 0.6 s with 3 rounds fires 2 shots and keeps the particles playing.
            Engine.Run(0.6f);
            Assert.Equal(2, Shot.fired);
            Assert.True(particles.isPlaying);
            // Releasing stops both the firing and the particles, even with a round left.
            Input.ReleaseMouse(0);
            Engine.Run(1);
            Assert.Equal(2, Shot.fired);
            Assert.False(particles.isPlaying);

            Input.PressMouse(0);
            // Held again for 1.1 s, only the last round fires; the gun stops at 0, and the
            // particles stop with it.
            Engine.Run(1.1f);
            Assert.Equal(3, Shot.fired);
            Assert.False(particles.isPlaying);
            Assert.Equal("ammo =0", (string)gun.ammoStat.text);
        }
    }

    [Fact]
    public void BossLasersFromRangePunchesUpCloseAndDiesToBullets()
    {
        Global.pers = 1;
        BossScript boss = Boss();
        // At z 15 the boss is out of reach, so it opens with the laser.
        boss.transform.position = new Vector3(0, 0, 15);
        LaserScript beam = boss.laserBeam.AddComponent<LaserScript>();
        ChangeLaserPosition target = Make<ChangeLaserPosition>("laser target");
        beam.startPoint = boss.transform;
        beam.endPoint = target.transform;
        PlayerProperties player = Make<PlayerProperties>("pyro", "Player");
        target.pyro = player.gameObject;
        target.heavy = new GameObject("heavy");
        LevelStartPyro start = player.gameObject.AddComponent<LevelStartPyro>();
        start.empty = new GameObject("empty");
        start.enemy = boss.gameObject;
        Make<BossDeathScript>("level end").msqt = boss.gameObject;
        Animator anim = boss.GetComponent<Animator>();
        LineRenderer line = boss.laserBeam.GetComponent<LineRenderer>();
        Engine.Step(0.02f);
        Assert.True(anim.GetBool("laser") && line.enabled);
        // Moving the player shows the target following it and the line running from the boss to
        // the target.
        player.transform.position = new Vector3(1, 0, 0);
        Engine.Run(0.04f);
        Assert.Equal(player.transform.position, target.transform.position);
        Assert.Equal(boss.transform.position, line.GetPosition(0));
        Assert.Equal(target.transform.position, line.GetPosition(1));

        // Going through LaserShoot and then LaserDone lands the laser: 20 hp is lost and the laser
        // goes on cooldown.
        anim.Play("LaserShoot");
        Engine.Step(0.02f);
        anim.Play("LaserDone");
        Engine.Run(0.04f);
        Assert.Equal(80, player.hp);
        Assert.False(line.enabled || boss.laserReady);
        Engine.Run(1.5f);
        // The attack flag is set 1.5 s later.
        Assert.True(anim.GetBool("attack"));
        // The laser is ready again about 30 s after it fired: not yet at 0.04 + 1.5 + 28.3 = 29.84
        // s, but ready by 30.14 s.
        Engine.Run(28.3f);
        Assert.False(boss.laserReady);
        Engine.Run(0.3f);
        Assert.True(boss.laserReady);

        // Each pass through done costs 20 hp: 80 to 60, then, after attack and done again, 60 to
        // 40.
        anim.Play("done");
        Engine.Run(0.04f);
        Assert.Equal(60, player.hp);
        anim.Play("attack");
        Engine.Step(0.02f);
        anim.Play("done");
        Engine.Step(0.02f);
        Assert.Equal(40, player.hp);

        BossProperties props = boss.GetComponent<BossProperties>();
        BulletScript bullet = Make<BulletScript>("bullet", "bullet");
        // A bullet with its default power leaves 980 hp and is destroyed.
        boss.gameObject.SendMessage("OnTriggerEnter", bullet.gameObject.AddComponent<BoxCollider>());
        Engine.Step(0.02f);
        Assert.True(bullet == null);
        Assert.Equal("980", props.hpBossStat.text);
        // G changes nothing; O sets hp to 0, after which the boss's script and agent are disabled
        // and build index 1 is active.
        Input.Press(KeyCode.G);
        Engine.Step(0.02f);
        Assert.Equal(980, props.hp);
        Input.Press(KeyCode.O);
        Engine.Step(0.02f);
        Assert.Equal(0, props.hp);
        Assert.False(boss.enabled || boss.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MosquitoFliesInFallsApartAndTheBossTakesItsPlace()
    {
        Global.pers = 1;
        // The cutscene switches the arsenal's weapons off and back on, so a full arsenal is built.
        ChangeWeapon arms = Arsenal();
        Animator pyro = arms.gameObject.AddComponent<Animator>();
        CutsceneBeforeFight cutscene = Make<CutsceneBeforeFight>("nest");
        AudioSource sound = cutscene.gameObject.AddComponent<AudioSource>();
        Animator msqt = Make<Animator>("mosquito");
        cutscene.pyro = arms.gameObject;
        cutscene.heavy = Make<Animator>("heavy").gameObject;
        cutscene.msqt = msqt.gameObject;
        cutscene.mainMsqt = new GameObject("Msqt-0");
        cutscene.empty = new GameObject("empty");
        cutscene.empty.transform.position = new Vector3(1, 2, 3);
        cutscene.nearCanvas = new GameObject("press E");
        // Six parts, each a child of the mosquito with a Rigidbody, are set by name into the
        // fields part0 to part5.
        Rigidbody[] parts = new Rigidbody[6];
        for (int i = 0; i < 6; i++)
        {
            parts[i] = Make<Rigidbody>("part" + i);
            parts[i].transform.parent = msqt.transform;
            typeof(CutsceneBeforeFight).GetField("part" + i).SetValue(cutscene, parts[i].gameObject);
        }
        Engine.Step(0.02f);
        // Nothing moves, sounds or falls before the cutscene starts.
        Assert.False(pyro.enabled || msqt.enabled || sound.isPlaying || parts[5].useGravity);

        // Enter and E start the cutscene; one more frame lets it take effect.
        Enter(cutscene);
        Tap(KeyCode.E);
        Engine.Step(0.02f);
        Assert.True(pyro.enabled && msqt.enabled && sound.isPlaying && arms.TurnOffAll);
        Assert.False(arms.HG.GetComponent<FirescriptAR>().enabled);
        // Counting from the E press, walk is false at 19.84 s, true at 20.14 s and 26.84 s, and
        // false again at 27.04 s.
        Engine.Run(19.8f);
        Assert.False(msqt.GetBool("walk"));
        Engine.Run(0.3f);
        Assert.True(msqt.GetBool("walk"));
        Engine.Run(6.7f);
        Assert.True(msqt.GetBool("walk"));
        Engine.Run(0.2f);
        Assert.False(msqt.GetBool("walk"));

        // Reaching done destroys the mosquito, drops its parts under gravity, moves Msqt-0 to the
        // empty at (1, 2, 3), and gives weapons and control back.
        msqt.Play("done");
        Engine.Step(0.02f);
        Assert.True(msqt == null);
        Assert.True(parts[0].useGravity && !parts[0].isKinematic && parts[5] != null);
        Assert.Equal(new Vector3(1, 2, 3), cutscene.mainMsqt.transform.position);
        Assert.False(arms.TurnOffAll || pyro.enabled);
        // The cutscene does not start twice: a second approach and E change nothing and leave the
        // prompt hidden.
        Tap(KeyCode.E);
        Enter(cutscene);
        Tap(KeyCode.E);
        Assert.False(arms.TurnOffAll || pyro.enabled || cutscene.nearCanvas.activeSelf);
        // The parts are removed about 4 s after the fall: still there at 3.76 s plus the taps'
        // frames, gone 0.3 s later.
        Engine.Run(3.76f);
        Assert.False(parts[3] == null);
        Engine.Run(0.3f);
        Assert.True(parts[3] == null);

        DestroyFloor tile = Make<DestroyFloor>("tile");
        // The floor tile ignores a Player collider and breaks only for one tagged GroundPieces.
        Enter(tile);
        Engine.Step(0.02f);
        Assert.False(tile == null);
        Enter(tile, "GroundPieces");
        Engine.Step(0.02f);
        Assert.True(tile == null);
    }

    [Fact]
    public void CrowdDancesTheStanceItIsGiven()
    {
        CrowdBehaviour crowd = Make<CrowdBehaviour>("crowd");
        Animator dance = crowd.gameObject.AddComponent<Animator>();
        // The Animator's DanceStance takes the crowd's value on the first frame.
        crowd.CrowdStance = 3;
        Engine.Step(0.02f);
        Assert.Equal(3, dance.GetInteger("DanceStance"));
    }

    [Fact]
    public void KnifeLineShowsThenStopTextHidesIt()
    {
        KnifePickup knife = Make<KnifePickup>("knife");
        knife.gameObject.AddComponent<BoxCollider>();
        knife.nearCanvas = new GameObject("press E");
        knife.text = Make<Text>("text");
        knife.textImage = new GameObject("text box");
        knife.DocImage = new GameObject("doctor");
        StopText stop = knife.text.gameObject.AddComponent<StopText>();
        stop.text = knife.text;
        stop.textImage = knife.textImage;
        stop.DocImage = knife.DocImage;
        Engine.Step(0.02f);

        // E near the knife takes it: the knife object is destroyed, and its line appears with the
        // text box and the doctor's face.
        Enter(knife);
        Assert.True(knife.nearCanvas.activeSelf);
        Tap(KeyCode.E);
        Assert.True(knife == null);
        Assert.StartsWith("Use this blade", stop.text.text);
        Assert.True(knife.textImage.activeSelf && knife.DocImage.activeSelf);
        // StopText clears the line about 5 s after it appears: still there at 4.5 s, gone by 5.5
        // s.
        Engine.Run(4.5f);
        Assert.NotNull(stop.text.text);
        Engine.Run(1);
        Assert.Null(stop.text.text);
        Assert.False(stop.textImage.activeSelf || stop.DocImage.activeSelf);
    }

    static GameObject Weapon<T>(out Camera cam) where T : MonoBehaviour, new()
    {
        // Each weapon is a camera object holding its fire script; the active weapon's camera sits
        // at depth 3 and the rest at -1.
        cam = Make<Camera>(typeof(T).Name);
        ((dynamic)cam.gameObject.AddComponent<T>()).ammoStat = Make<Text>("ammo");
        return cam.gameObject;
    }

    static ChangeWeapon Arsenal()
    {
        ChangeWeapon arms = Make<ChangeWeapon>("player", "Player");
        arms.HG = Weapon<FirescriptAR>(out arms.HGcam);
        arms.AR = Weapon<FirescriptAR>(out arms.ARcam);
        arms.SG = Weapon<FirescriptSG>(out arms.SGcam);
        arms.PG = Weapon<FirescriptPG>(out arms.PGcam);
        // The ultimate depends on pers, as it does in a level.
        arms.UltWeapon = Global.pers == 1 ? Weapon<FirescriptFT>(out arms.Ultcam) : Weapon<FirescriptMG>(out arms.Ultcam);
        ((dynamic)arms.UltWeapon.GetComponent<MonoBehaviour>()).ps = Make<ParticleSystem>("particles");
        arms.weapon = Make<Image>("hud");
        arms.hgsprite = new Sprite();
        arms.arsprite = new Sprite();
        arms.sgsprite = new Sprite();
        arms.nearCanvas = new GameObject("press E");
        // Tagged Shotgun; this is the pickup that unlocks key 3.
        arms.shotgunPickup = Make<BoxCollider>("shotgun", "Shotgun").gameObject;
        return arms;
    }

    static void AssertArmed(ChangeWeapon arms, GameObject armed)
    {
        foreach (GameObject w in new[] { arms.HG, arms.AR, arms.SG, arms.PG, arms.UltWeapon })
        {
            // Exactly the armed weapon has its script enabled and its camera at depth 3; with
            // null, every weapon is off.
            Assert.Equal(w == armed, ((Behaviour)w.GetComponent<MonoBehaviour>()).enabled);
            Assert.Equal(w == armed ? 3 : -1, w.GetComponent<Camera>().depth);
        }
    }

    [Fact]
    public void WeaponsSwitchByKeyOnceOwnedAndTheUltimateFollowsTheCharacter()
    {
        Global.pers = 1;
        ChangeWeapon arms = Arsenal();
        Engine.Step(0.02f);
        // The game starts with the handgun and its HUD sprite.
        AssertArmed(arms, arms.HG);
        Assert.Same(arms.hgsprite, arms.weapon.sprite);
        Tap(KeyCode.Alpha2);
        AssertArmed(arms, arms.AR);
        Assert.Same(arms.arsprite, arms.weapon.sprite);
        // Before the shotgun is picked up, keys 3 and 4 leave the rifle in hand.
        Tap(KeyCode.Alpha3);
        Tap(KeyCode.Alpha4);
        AssertArmed(arms, arms.AR);

        // The pickup's collider entering shows the prompt; E takes the shotgun and destroys the
        // pickup.
        arms.gameObject.SendMessage("OnTriggerEnter", arms.shotgunPickup.GetComponent<Collider>());
        Assert.True(arms.nearCanvas.activeSelf);
        Tap(KeyCode.E);
        Assert.True(arms.shotgunPickup == null);
        Tap(KeyCode.Alpha3);
        AssertArmed(arms, arms.SG);
        Assert.Same(arms.sgsprite, arms.weapon.sprite);
        // Key 5 needs no pickup.
        Tap(KeyCode.Alpha5);
        AssertArmed(arms, arms.UltWeapon);

        // TurnOffAll disarms every weapon and clears the HUD sprite on the next frame.
        arms.TurnOffAll = true;
        Engine.Step(0.02f);
        AssertArmed(arms, null);
        Assert.Null(arms.weapon.sprite);

        Engine.Reset();
        // With Heavy, the ultimate is the minigun.
        Global.pers = 2;
        arms = Arsenal();
        Engine.Step(0.02f);
        Tap(KeyCode.Alpha5);
        AssertArmed(arms, arms.UltWeapon);
        Assert.True(arms.UltWeapon.GetComponent<FirescriptMG>().enabled);
    }
}
