/*
 * Runs two timers from scene start. The canvas, hidden in Start, appears after timer seconds, and
 * after 80 seconds the next scene in build order replaces this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoSet : MonoBehaviour
{
    public GameObject canvas;

    /// <summary>
    /// With the default 70, the canvas shows for 10 s. A value of 80 or more loads the next scene
    /// before the canvas appears.
    /// </summary>
    public float timer = 70;

    // Start is called before the first frame update
    void Start()
    {
        canvas.SetActive(false);
        StartCoroutine(logoset());
        StartCoroutine(setscene());
        Cursor.visible = false;
    }
    IEnumerator logoset()
    {
        yield return new WaitForSeconds(timer);
        canvas.SetActive(true);
    }
    IEnumerator setscene()
    {
        yield return new WaitForSeconds(80);
        Debug.Log("it works");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1, LoadSceneMode.Single);

    }


}
