/*
 * Holds the chosen character in the static pers field, which other scripts read, and survives
 * scene loads through DontDestroyOnLoad. Every frame it hides the cursor everywhere except build
 * index 2, quits on Shift+Escape, and shows the portrait that matches pers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Global : MonoBehaviour
{
    public Sprite pers1;
    public Sprite pers2;
    public Image face;
    public static int pers = 2;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Visibility is set to true and then overridden, so it stays true only in scene 2.
        Cursor.visible = true;

        if (SceneManager.GetActiveScene().buildIndex != 2)
        {
            Cursor.visible = false;

        }
        if (Input.GetKey(KeyCode.Escape) && Input.GetKey(KeyCode.LeftShift))
        {
            Application.Quit();
        }

        if(pers == 2)
        {
            face.GetComponent<Image>().sprite = pers2;


        }
        if(pers == 1)
        {
            face.GetComponent<Image>().sprite = pers1;

        }

    }
}
