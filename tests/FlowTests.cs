using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs of the game's flow from scene to scene, as listed in ../shared/JOBS.md.
public class FlowTests : GameTest
{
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

        menu.QuitGame();
        Assert.True(Application.quitRequested);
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
        Engine.Run(69.9f);
        Assert.False(intro.canvas.activeSelf);
        Engine.Run(0.2f);
        Assert.True(intro.canvas.activeSelf);
        Engine.Run(9.8f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
