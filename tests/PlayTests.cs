using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs of playing a level, as listed in ../shared/JOBS.md.
public class PlayTests : GameTest
{
    [Fact]
    public void ChosenCharacterWalksAlongItsOwnAxesAndTurns()
    {
        GameObject pyro = new GameObject("pyro");
        pyro.AddComponent<MouseLook>().enabled = false;
        pyro.AddComponent<MoveScript>().enabled = false;
        CryochamberSelectPyro chamber = Make<CryochamberSelectPyro>("chamber");
        chamber.pyro = pyro;
        chamber.cam = Make<Camera>("camera");
        chamber.capsule = Make<Animator>("capsule").gameObject;
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        Assert.Equal(0f, pyro.transform.position.z);

        chamber.gameObject.SendMessage("OnMouseDown");
        Engine.Run(1);
        Assert.Equal(10f, pyro.transform.position.z, 3);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Mouse X", 1);
        Engine.Run(0.9f);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Horizontal", -1);
        Engine.Run(1);
        Assert.Equal(1f, pyro.transform.forward.x, 3);
        Assert.Equal(20f, pyro.transform.position.z, 3);
    }

    SoldierScript soldier;
    ShahidScript shahid;
    ShooterScript shooter;
    SoldierScript idle;
    PlayerProperties player;
    GameObject heavy;

    void BuildCanyon()
    {
        GameObject empty = new GameObject("empty");
        empty.transform.position = new Vector3(0, 0, 2);
        soldier = Make<SoldierScript>("soldier");
        soldier.transform.position = new Vector3(0, 0, 10);
        shahid = Make<ShahidScript>("shahid");
        shahid.transform.position = new Vector3(6, 0, 2);
        foreach (Component enemy in new Component[] { soldier, shahid })
        {
            NavMeshAgent agent = enemy.gameObject.AddComponent<NavMeshAgent>();
            agent.speed = 5;
            agent.stoppingDistance = 1.5f;
        }
        shooter = Make<ShooterScript>("shooter");
        shooter.transform.position = new Vector3(0, 0, -20);
        idle = Make<SoldierScript>("idle");
        idle.transform.position = new Vector3(0, 0, 3);
        idle.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        player = Make<PlayerProperties>("pyro");
        LevelStartPyroCanion pyro = player.gameObject.AddComponent<LevelStartPyroCanion>();
        LevelStartHeavyCanion heavyStart = Make<LevelStartHeavyCanion>("heavy");
        heavy = heavyStart.gameObject;
        foreach (dynamic start in new object[] { pyro, heavyStart })
        {
            start.empty = empty;
            start.enemy1 = soldier.gameObject;
            start.enemy2 = shahid.gameObject;
            start.enemy3 = shooter.gameObject;
        }
    }

    [Fact]
    public void EnemiesHurtTheChosenPlayerDieToBulletsAndItsDeathRestartsTheScene()
    {
        Global.pers = 1;
        SceneManager.AddScene(() => { });
        SceneManager.AddScene(BuildCanyon);
        SceneManager.LoadScene(1);
        Engine.Step(0.02f);
        GameObject first = player.gameObject;
        Assert.Equal(2f, player.transform.position.z);
        Assert.Equal(95, player.hp);
        Assert.True(heavy == null);

        BulletScript bullet = Make<BulletScript>("bullet", "bullet");
        bullet.gameObject.AddComponent<BoxCollider>();
        bullet.power = 60;
        shooter.gameObject.SendMessage("OnTriggerEnter", bullet.GetComponent<Collider>());
        Engine.Step(0.02f);
        Assert.True(shooter == null && bullet == null);

        Engine.Run(1.5f);
        Assert.True(shahid == null);
        Assert.True((soldier.transform.position - player.transform.position).magnitude <= 1.5f);
        Assert.Equal(new Vector3(0, 0, 3).ToString(), idle.transform.position.ToString());
        Assert.Equal(35, player.hp);
        Engine.Run(1);
        Assert.Equal(25, player.hp);

        player.hp = 5;
        Engine.Run(1);
        Assert.True(first == null);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(95, player.hp);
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

        Enter(knife);
        Assert.True(knife.nearCanvas.activeSelf);
        Tap(KeyCode.E);
        Assert.True(knife == null);
        Assert.StartsWith("Use this blade", stop.text.text);
        Assert.True(knife.textImage.activeSelf && knife.DocImage.activeSelf);
        Engine.Run(4.5f);
        Assert.NotNull(stop.text.text);
        Engine.Run(1);
        Assert.Null(stop.text.text);
        Assert.False(stop.textImage.activeSelf || stop.DocImage.activeSelf);
    }

    static GameObject Weapon<T>(out Camera cam) where T : MonoBehaviour, new()
    {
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
        arms.UltWeapon = Global.pers == 1 ? Weapon<FirescriptFT>(out arms.Ultcam) : Weapon<FirescriptMG>(out arms.Ultcam);
        ((dynamic)arms.UltWeapon.GetComponent<MonoBehaviour>()).ps = Make<ParticleSystem>("particles");
        arms.weapon = Make<Image>("hud");
        arms.hgsprite = new Sprite();
        arms.arsprite = new Sprite();
        arms.sgsprite = new Sprite();
        arms.nearCanvas = new GameObject("press E");
        arms.shotgunPickup = Make<BoxCollider>("shotgun", "Shotgun").gameObject;
        return arms;
    }

    static void AssertArmed(ChangeWeapon arms, GameObject armed)
    {
        foreach (GameObject w in new[] { arms.HG, arms.AR, arms.SG, arms.PG, arms.UltWeapon })
        {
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
        AssertArmed(arms, arms.HG);
        Assert.Same(arms.hgsprite, arms.weapon.sprite);
        Tap(KeyCode.Alpha2);
        AssertArmed(arms, arms.AR);
        Assert.Same(arms.arsprite, arms.weapon.sprite);
        Tap(KeyCode.Alpha3);
        Tap(KeyCode.Alpha4);
        AssertArmed(arms, arms.AR);

        arms.gameObject.SendMessage("OnTriggerEnter", arms.shotgunPickup.GetComponent<Collider>());
        Assert.True(arms.nearCanvas.activeSelf);
        Tap(KeyCode.E);
        Assert.True(arms.shotgunPickup == null);
        Tap(KeyCode.Alpha3);
        AssertArmed(arms, arms.SG);
        Assert.Same(arms.sgsprite, arms.weapon.sprite);
        Tap(KeyCode.Alpha5);
        AssertArmed(arms, arms.UltWeapon);

        arms.TurnOffAll = true;
        Engine.Step(0.02f);
        AssertArmed(arms, null);
        Assert.Null(arms.weapon.sprite);

        Engine.Reset();
        Global.pers = 2;
        arms = Arsenal();
        Engine.Step(0.02f);
        Tap(KeyCode.Alpha5);
        AssertArmed(arms, arms.UltWeapon);
        Assert.True(arms.UltWeapon.GetComponent<FirescriptMG>().enabled);
    }
}
