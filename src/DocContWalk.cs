/*
 * Runs a dialogue with a character the player walks up to: each E press inside the trigger shows
 * the next line and advances stance from 0 to 6. After each line, a 2-second coroutine blocks
 * input through ready and then shows the prompt again. At stance 6 the dialogue is hidden, the
 * static docContWalk flag is set for other code to read, and further approaches no longer show the
 * prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DocContWalk : MonoBehaviour
{
    public bool near;
    /// <summary>
    /// Static, so it is shared by all instances; it becomes true only when the last press closes
    /// the dialogue.
    /// </summary>
    public static bool docContWalk;
    public GameObject nearCanvas;
    public int stance;
    public Text text;
    public bool ready = true;
    public GameObject textImage;
    public GameObject DocImage;
    public bool interractable = true;
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        // Once interractable is false the prompt no longer appears, though leaving the trigger
        // still clears near.
        if (col.gameObject.tag == "Player" && interractable == true)
        {
            near = true;
            nearCanvas.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            near = false;
            nearCanvas.SetActive(false);
        }
    }

    void Update()
    {

        // Each branch increments stance and clears ready, so one key press advances exactly one
        // step; the following branch stays blocked until the coroutine restores ready.
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 0 && ready == true)
        {
            textImage.SetActive(true);
            DocImage.SetActive(true);
            text.text = "You’re finally awake.";
            ready = false;
            StartCoroutine(setPhraseReady());
            stance++;
            // Hidden during the wait and shown again by setPhraseReady.
            nearCanvas.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 1 && ready == true)
        {
            text.text = "In case you don’t remember, you’ve been frozen in this cryochamber with your brother 40 years ago, after the crossroad incident.";
            ready = false;
            StartCoroutine(setPhraseReady());
            stance++;
            nearCanvas.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 2 && ready == true)
        {
            text.text = "That new element daemonium that we found was used as an alternative to Uranium on Nuclear Power Plants.";
            ready = false;
            StartCoroutine(setPhraseReady());
            stance++;
            nearCanvas.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 3 && ready == true)
        {
            text.text = "But... we made a fucky-wucky.";
            ready = false;
            StartCoroutine(setPhraseReady());
            stance++;
            nearCanvas.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 4 && ready == true)
        {
            text.text = "A so called Msqt-0 mutated from a normal mosquito, and since then his mutated offsprings had been terrorizing our world.";
            ready = false;
            StartCoroutine(setPhraseReady());
            stance++;
            nearCanvas.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 5 && ready == true)
        {
            text.text = "You need to get to its nest and destroy it.";
            ready = false;
            StartCoroutine(setPhraseReady());
            stance++;
            nearCanvas.SetActive(false);
        }
        // This last press neither advances stance nor starts the coroutine, and it leaves
        // nearCanvas as the coroutine last set it.
        if (Input.GetKeyDown(KeyCode.E) && near == true && stance == 6 && ready == true)
        {
            docContWalk = true;
            textImage.SetActive(false);
            DocImage.SetActive(false);
            text.text = null;
            interractable = false;
        }
    }
    /// <summary>
    /// A press at time t clears ready, and from t plus 2 seconds the next press is accepted.
    /// </summary>
    IEnumerator setPhraseReady()
    {
        yield return new WaitForSeconds(2f);
        ready = true;
        nearCanvas.SetActive(true);
    }
}
