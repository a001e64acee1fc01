/*
 * Checks how the game moves between scenes and through its menus, cutscenes and exits. Each test
 * builds by hand only the objects a script reads, drives the game with Input and with OnMouseDown
 * or OnTriggerEnter messages, steps Engine in 0.02 s frames, and asserts on objects, flags and the
 * active build index. GameTest resets the engine before each test, and tests that loop over
 * several scripts reset again on each pass. Where a scene must load with content, builders are
 * registered with SceneManager.AddScene so that their build indexes match the index the script
 * asks for.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game's flow from scene to scene.
public class FlowTests : GameTest
{
    /// <summary>
    /// Start-up shows the cursor and hides the controls panel; Controls and ToMainMenu toggle that
    /// panel.
    /// </summary>
    [Fact]
    public void MainMenuShowsControlsStartsTheGameAndQuits()
    {
        MainMenuScript menu = Make<MainMenuScript>("menu");
        menu.controls = new GameObject("controls");
        Cursor.visible = false;
        Engine.Step(0.02f);
        Assert.True(Cursor.visible);
        Assert.False(menu.controls.activeSelf);
        menu.Controls();
        Assert.True(menu.controls.activeSelf);
        menu.ToMainMenu();
        Assert.False(menu.controls.activeSelf);

        // Quitting only sets a flag, so the same test can go on to start the game.
        menu.QuitGame();
        Assert.True(Application.quitRequested);
        // LoadSceneGame both loads index 1 and sets time back to normal speed; no builder is
        // registered, so the load only changes the active index.
        Time.timeScale = 0;
        menu.LoadSceneGame();
        Engine.Step(0.02f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void IntroShowsTheLogoAfterTimerAndLoadsTheNextSceneAt80Seconds()
    {
        LogoSet intro = Make<LogoSet>("intro");
        intro.canvas = new GameObject("logo");
        Engine.Step(0.02f);
        Assert.False(Cursor.visible);
        Assert.False(intro.canvas.activeSelf);
        // Counting the first Step, the logo is still hidden at 69.92 s and shown at 70.12 s; index
        // 1 loads between 79.92 s and 80.12 s.
        Engine.Run(69.9f);
        Assert.False(intro.canvas.activeSelf);
        Engine.Run(0.2f);
        Assert.True(intro.canvas.activeSelf);
        Engine.Run(9.8f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    // A character asleep in its cryochamber: it can't walk or look until chosen.
    static GameObject Sleeper(string name)
    {
        // Only the disabled scripts matter here; these tests click chambers directly and never
        // send the character into a trigger.
        GameObject character = new GameObject(name);
        character.AddComponent<MouseLook>().enabled = false;
        character.AddComponent<MoveScript>().enabled = false;
        return character;
    }

    static T Chamber<T>(GameObject character) where T : MonoBehaviour, new()
    {
        // dynamic because the Pyro chamber names its character field pyro and the Heavy chamber
        // heavy; both chambers also need a camera and a capsule with an Animator.
        dynamic chamber = Make<T>("cryochamber");
        if (chamber is CryochamberSelectPyro)
        {
            chamber.pyro = character;
        }
        else
        {
            chamber.heavy = character;
        }
        chamber.cam = Make<Camera>("camera");
        chamber.capsule = Make<Animator>("capsule").gameObject;
        return chamber;
    }

    [Fact]
    public void ClickingACryochamberWakesItsCharacter()
    {
        GameObject pyro = Sleeper("pyro");
        GameObject heavy = Sleeper("heavy");
        CryochamberSelectPyro pyroChamber = Chamber<CryochamberSelectPyro>(pyro);
        CryochamberSelectHeavy heavyChamber = Chamber<CryochamberSelectHeavy>(heavy);
        Engine.Step(0.02f);
        // Heavy first, then Pyro. Each click must set pers to its own value, wake its character,
        // raise the camera to depth 2, open the capsule and hide the cursor. The cursor is shown
        // again before every click so that each hide can be seen.
        foreach ((MonoBehaviour chamber, GameObject character, int pers) in new[] { (heavyChamber, heavy, 2), ((MonoBehaviour)pyroChamber, pyro, 1) })
        {
            Cursor.visible = true;
            chamber.gameObject.SendMessage("OnMouseDown");
            Assert.Equal(pers, Global.pers);
            Assert.True(character.GetComponent<MouseLook>().enabled && character.GetComponent<MoveScript>().enabled);
            Assert.Equal(2, ((dynamic)chamber).cam.depth);
            // Both chamber types set the same openPyro flag on their capsule.
            Assert.True(((GameObject)((dynamic)chamber).capsule).GetComponent<Animator>().GetBool("openPyro"));
            Assert.False(Cursor.visible);
        }
        // Choosing Pyro second leaves Heavy's MoveScript enabled.
        Assert.True(heavy.GetComponent<MoveScript>().enabled);
    }

    [Fact]
    public void ChosenCharacterWalksAlongItsOwnAxesAndTurns()
    {
        GameObject pyro = Sleeper("pyro");
        CryochamberSelectPyro chamber = Chamber<CryochamberSelectPyro>(pyro);
        // Input before the click does nothing, because the sleeper's MoveScript is still off.
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        Assert.Equal(0f, pyro.transform.position.z);

        chamber.gameObject.SendMessage("OnMouseDown");
        Engine.Run(1);
        // Speed is 10 units/s: one second of Vertical 1 reaches z 10.
        Assert.Equal(10f, pyro.transform.position.z, 3);
        Input.SetAxis("Vertical", 0);
        // Mouse X 1 held for 0.9 s turns the character a quarter turn, to face +x.
        Input.SetAxis("Mouse X", 1);
        Engine.Run(0.9f);
        Input.SetAxis("Mouse X", 0);
        // Horizontal -1 moves to the character's left, which is +z when it faces +x, so one second
        // takes z from 10 to 20: movement follows the character's own axes.
        Input.SetAxis("Horizontal", -1);
        Engine.Run(1);
        Assert.Equal(1f, pyro.transform.forward.x, 3);
        Assert.Equal(20f, pyro.transform.position.z, 3);
    }

    [Fact]
    public void TheCubeKeepsTheChosenFaceAcrossScenesAndShiftEscapeQuits()
    {
        Global cube = null;
        Image face = null;
        // Indexes 0 and 1 are empty, so the cube's scene is 2 and the HUD's scene is 3.
        SceneManager.AddScene(() => { });
        SceneManager.AddScene(() => { });
        SceneManager.AddScene(() =>
        {
            cube = Make<Global>("importantCube", "importantCube");
            cube.face = Make<Image>("face");
            cube.pers1 = new Sprite();
            cube.pers2 = new Sprite();
        });
        SceneManager.AddScene(() => Make<FindWhoChar>("hud").face = face = Make<Image>("face"));
        SceneManager.LoadScene(2);
        // Set before the frame so that the cube's first frame picks the second face.
        Global.pers = 2;
        Engine.Step(0.02f);
        Assert.Same(cube.pers2, cube.face.sprite);
        Assert.True(Cursor.visible);
        // The face follows pers on every frame, not only when a scene loads.
        Global.pers = 1;
        // Escape alone does not quit; Escape still held plus LeftShift does, since neither key is
        // released.
        Input.Press(KeyCode.Escape);
        Engine.Step(0.02f);
        Assert.Same(cube.pers1, cube.face.sprite);
        Assert.False(Application.quitRequested);
        Input.Press(KeyCode.LeftShift);
        Engine.Step(0.02f);
        Assert.True(Application.quitRequested);

        // The cube outlives the load of scene 3, takes over the HUD's face image, keeps showing
        // Pyro's sprite there, and the cursor is hidden in the level.
        SceneManager.LoadScene(3);
        Engine.Step(0.02f);
        Assert.False(cube == null);
        Assert.Same(face, cube.face);
        Assert.Same(cube.pers1, face.sprite);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void DoctorTellsSixLinesOneAPressThenLetsThePlayerGo()
    {
        // A static flag, cleared here so an earlier test cannot leave it set.
        DocContWalk.docContWalk = false;
        DocContWalk doctor = Make<DocContWalk>("doctor");
        doctor.nearCanvas = new GameObject("press E");
        doctor.text = Make<Text>("text");
        doctor.textImage = new GameObject("text box");
        doctor.DocImage = new GameObject("doctor's face");
        doctor.textImage.SetActive(false);
        Engine.Step(0.02f);
        // A collider tagged Enemy is ignored, so E then shows no line.
        Enter(doctor, "Enemy");
        Tap(KeyCode.E);
        Assert.Null(doctor.text.text);

        Enter(doctor);
        Assert.True(doctor.nearCanvas.activeSelf);
        string[] lines = new string[6];
        // For each line, E shows it, an E 1.9 s later is ignored, and after 0.2 s more the next E
        // is taken, so each line stays on screen for about 2 s.
        for (int i = 0; i < 6; i++)
        {
            Tap(KeyCode.E);
            lines[i] = doctor.text.text;
            Engine.Run(1.9f);
            Tap(KeyCode.E);
            Assert.Equal(lines[i], doctor.text.text);
            Engine.Run(0.2f);
        }
        Assert.Equal("You’re finally awake.", lines[0]);
        // All six lines differ, and the player is still held after the sixth.
        Assert.Equal(6, new System.Collections.Generic.HashSet<string>(lines).Count);
        Assert.True(doctor.textImage.activeSelf);
        Assert.False(DocContWalk.docContWalk);
        // The seventh E frees the player, and clears and hides the dialogue.
        Tap(KeyCode.E);
        Assert.True(DocContWalk.docContWalk);
        Assert.Null(doctor.text.text);
        Assert.False(doctor.textImage.activeSelf || doctor.DocImage.activeSelf);
    }

    [Fact]
    public void ExitsLoadTheNextSceneOnlyWithENearAndTheGameEndsOnlyWhenFinita()
    {
        // Three exit types in one loop; each pass starts from a reset because the pass before it
        // loaded index 1.
        foreach (Func<MonoBehaviour> exitOf in new Func<MonoBehaviour>[] { () => Make<FinishScene>("exit"), () => Make<FinishSceneBunker>("exit"), () => Make<FinishSceneForest>("exit") })
        {
            Engine.Reset();
            dynamic exit = exitOf();
            exit.nearCanvas = new GameObject("press E");
            Engine.Step(0.02f);
            // E away from the exit loads nothing, even a frame later.
            Tap(KeyCode.E);
            Engine.Step(0.02f);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Enter(exit);
            Assert.True(exit.nearCanvas.activeSelf);
            Tap(KeyCode.E);
            // Near the exit, E moves the active index from 0 to 1 within the tap's frame.
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        Engine.Reset();
        FinishGame end = Make<FinishGame>("end");
        Rigidbody body = end.gameObject.AddComponent<Rigidbody>();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to see whether FinishGame writes anything.
        Console.SetOut(log);
        Engine.Step(0.02f);
        Enter(end);
        Tap(KeyCode.E);
        // With finita false, E near the end writes nothing.
        Assert.Equal("", log.ToString());
        end.finita = true;
        Tap(KeyCode.E);
        Console.SetOut(console);
        // With finita set, E writes a line containing "it works" and makes the body kinematic.
        Assert.Contains("it works", log.ToString());
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void CanyonExitRidesTheChosenCharacterOutInTheCapsule()
    {
        // Runs for each character; only the walker's Animator differs, and Heavy's capsule comes
        // back a second later than Pyro's.
        foreach (int pers in new[] { 1, 2 })
        {
            Engine.Reset();
            Global.pers = pers;
            FinishCanionLevel ride = Make<FinishCanionLevel>("capsule door");
            Rigidbody body = ride.gameObject.AddComponent<Rigidbody>();
            ride.gameObject.AddComponent<BoxCollider>();
            ride.targetCam = Make<Camera>("camera");
            Animator cam = ride.targetCam.gameObject.AddComponent<Animator>();
            Animator pyro = Make<Animator>("pyro"), heavy = Make<Animator>("heavy"), capsule = Make<Animator>("capsule");
            ride.pyro = pyro.gameObject;
            ride.heavy = heavy.gameObject;
            ride.capsule = capsule.gameObject;
            ride.platform = Make<Animator>("platform").gameObject;
            ride.nearCanvas = new GameObject("press E");
            Engine.Step(0.02f);
            Assert.True(body.isKinematic);
            // E before entering leaves the camera at depth 0.
            Tap(KeyCode.E);
            Assert.Equal(0, ride.targetCam.depth);

            Enter(ride);
            Tap(KeyCode.E);
            Animator walker = pers == 1 ? pyro : heavy;
            // The ride raises the camera to depth 4, starts its animation and wakes the walker. It
            // also lets gravity act on the body and turns off both the trigger's collider and the
            // capsule's Animator.
            Assert.Equal(4, ride.targetCam.depth);
            Assert.True(cam.GetBool("animCam") && walker.enabled && body.useGravity);
            Assert.False(ride.GetComponent<BoxCollider>().enabled || capsule.enabled);
            // Seconds after the press at which the capsule's Animator returns and the walk
            // resumes: 6 for Pyro, 7 for Heavy.
            float back = pers == 1 ? 6 : 7;
            float elapsed = 0;
            // Each pair is checked just off a boundary. For Pyro: walking at 0.1 s, stopped at 3.1
            // s and 5.9 s, walking again with the capsule back at 6.1 s, still walking at 12.9 s
            // and stopped at 13.1 s.
            foreach ((float at, bool walking) in new[] { (0.1f, true), (3.1f, false), (back - 0.1f, false), (back + 0.1f, true), (12.9f, true), (13.1f, false) })
            {
                // Runs only the gap since the last check, so at counts time from the press.
                Engine.Run(at - elapsed);
                elapsed = at;
                Assert.Equal(walking, walker.GetBool("walkTrue"));
                Assert.Equal(at > back, capsule.enabled);
            }
        }
    }

    [Fact]
    public void EndingPlaysItsTimelineAndReturnsToTheMainMenu()
    {
        Global.pers = 1;
        LastCutsceneScript end = null;
        // Five empty builders put the ending at build index 5, its place in the example's build
        // list.
        for (int i = 0; i < 5; i++)
        {
            SceneManager.AddScene(() => { });
        }
        SceneManager.AddScene(() =>
        {
            end = Make<LastCutsceneScript>("ending");
            // Every GameObject field gets an object with an Animator, since the timeline checks
            // Animator flags on several of them.
            foreach (FieldInfo field in typeof(LastCutsceneScript).GetFields())
            {
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(end, Make<Animator>(field.Name).gameObject);
                }
            }
            end.canvas.AddComponent<Image>();
            end.text = Make<Text>("text");
            end.bk_s = Make<ParticleSystem>("smoke");
            end.fr_s = Make<ParticleSystem>("fire");
            // Tagged importantCube; the timeline expects this cube to be destroyed by the time the
            // menu loads.
            end.cube.tag = "importantCube";
            foreach (GameObject credits in new[] { end.credits1, end.credits2, end.credits3, end.credits4 })
            {
                credits.SetActive(false);
            }
        });
        SceneManager.LoadScene(5);
        Engine.Step(0.02f);
        // With pers 1, the ending destroys Heavy and keeps Pyro.
        Assert.True(end.heavy == null);
        Assert.False(end.pyro == null);

        Func<GameObject, Animator> anim = go => go.GetComponent<Animator>();
        (float at, Func<bool> happened)[] timeline =
        {
            (2, () => anim(end.msqt).GetBool("msqtDead")),
            (6, () => anim(end.pyro).GetBool("stab")),
            (9, () => end.text.text == "Good job my friend, good job." && end.textBG.activeSelf),
            (12, () => end.text.text == "Now. Give me the knife."),
            (16, () => end.text.text.StartsWith("Great!")),
            (24, () => end.text.text.StartsWith("Maybe")),
            (26, () => end.fr_s.isPlaying && end.bk_s.isPlaying && anim(end.pentagram).enabled),
            (29, () => end.text.text == null && !end.textBG.activeSelf && !end.DocImage.activeSelf),
            (31, () => end.doc == null && end.knife == null),
            (36, () => end.canvas.GetComponent<Image>().enabled),
            (38, () => anim(end.canvas2).enabled),
            (41, () => end.credits1.activeSelf),
            (44, () => !end.credits1.activeSelf),
            (46, () => end.credits2.activeSelf),
            (49, () => !end.credits2.activeSelf),
            (51, () => end.credits3.activeSelf),
            (54, () => !end.credits3.activeSelf),
            (56, () => end.credits4.activeSelf),
            (59, () => !end.credits4.activeSelf),
            (63, () => end.cube == null && SceneManager.GetActiveScene().buildIndex == 0),
        };
        float elapsed = 0;
        // Each event must be false 0.1 s before its time and true 0.1 s after. For the first
        // event, Run(1.9) gives false, Run(0.2) gives true, and elapsed becomes 2.1, so the next
        // Run lasts 6 - 0.1 - 2.1 = 3.8 s.
        foreach ((float at, Func<bool> happened) in timeline)
        {
            Engine.Run(at - 0.1f - elapsed);
            Assert.False(happened(), "before " + at);
            Engine.Run(0.2f);
            Assert.True(happened(), "at " + at);
            elapsed = at + 0.1f;
        }
    }
}
