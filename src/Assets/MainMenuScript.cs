/*
 * Button handlers for the main menu. One loads the next scene in build order, two show and hide
 * the controls panel, and one quits. The cursor is kept visible every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuScript : MonoBehaviour

{
    public GameObject controls;
    public void Start()
    {
        controls.SetActive(false);
    }
    public void Update()
    {
        Cursor.visible = true;
    }
    public void LoadSceneGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        // Resets to normal speed, so the game runs even if timeScale was left at 0.
        Time.timeScale = 1f;

    }
    public void Controls()
    {
        controls.SetActive(true);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void ToMainMenu()
    {
        controls.SetActive(false);
    }
}
