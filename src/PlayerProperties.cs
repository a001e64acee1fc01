/*
 * When hp falls to zero or below, Update logs it and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerProperties : MonoBehaviour
{
    public int hp = 100;

    void Update()
    {
        if (hp <= 0)
        {
            Debug.Log("player died");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
