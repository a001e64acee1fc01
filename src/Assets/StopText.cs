/*
 * When another script sets the static textDestroy flag, the next Update clears it and starts a
 * coroutine that, five seconds later, blanks the text and hides both images.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StopText : MonoBehaviour
{
    public static bool textDestroy;
    public Text text;
    public GameObject textImage;
    public GameObject DocImage;

    void Update()
    {
        if (textDestroy == true)
        {
            textDestroy = false;
            StartCoroutine(stopText());
        }
    }
    IEnumerator stopText()
    {
        yield return new WaitForSeconds(5);
        text.text = null;
        textImage.SetActive(false);
        DocImage.SetActive(false);
    }
}
