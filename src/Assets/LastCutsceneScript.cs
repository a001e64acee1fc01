/*
 * Plays the final cutscene as a fixed timeline. Start launches one coroutine per event, each waits
 * its own number of seconds from scene start, so the order comes only from those wait times. The
 * character death plays at 2 s and the stab at 6 s, dialogue runs from 9 s to 29 s, the pentagram
 * and particles appear at 26 s, doc and knife are removed at 31 s, and the logo shows at 36 to 38
 * s. Four credits follow from 41 s, and the game returns to scene 0 at 63 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LastCutsceneScript : MonoBehaviour
{
    public GameObject msqt;
    public GameObject pyro;
    public GameObject heavy;
    public GameObject doc;
    public GameObject empty;
    public GameObject pentagram;
    public GameObject knife;
    public ParticleSystem bk_s;
    public ParticleSystem fr_s;
    public GameObject canvas;
    public GameObject canvas2;
    public GameObject lightEmit;
    public GameObject lightEmit2;
    public GameObject credits1;
    public GameObject credits2;
    public GameObject credits3;
    public GameObject credits4;
    public GameObject textBG;
    public Text text;
    public GameObject cube;
    public GameObject DocImage;


    // Start is called before the first frame update
    void Start()
    {

        // These stay off until PentagramAppear and LogoBlack switch them on at 26 s and 38 s.
        pentagram.GetComponent<Animator>().enabled = false;
        canvas2.GetComponent<Animator>().enabled = false;
        canvas.GetComponent<Image>().enabled = false;
        StartCoroutine(msqtDead());
        StartCoroutine(stabAnim());
        StartCoroutine(phrase1());
        StartCoroutine(phrase2());
        StartCoroutine(docStop());
        StartCoroutine(docTake());
        StartCoroutine(phrase3());
        StartCoroutine(docWave());
        StartCoroutine(phrase4());
        StartCoroutine(PentagramAppear());
        StartCoroutine(phrase5());
        StartCoroutine(DocDestroy());
        StartCoroutine(LogoSet());
        StartCoroutine(LogoBlack());
        StartCoroutine(ToMainMenu());
        StartCoroutine(credits1Set());
        StartCoroutine(credits1SetBack());
        StartCoroutine(credits2Set());
        StartCoroutine(credits2SetBack());
        StartCoroutine(credits3Set());
        StartCoroutine(credits3SetBack());
        StartCoroutine(credits4Set());
        StartCoroutine(credits4SetBack());
        // Both particle systems stay stopped until PentagramAppear plays them at 26 s.
        fr_s.Stop();
        bk_s.Stop();
        // pers 1 keeps pyro and pers 2 keeps heavy. stabAnim tests the same value, so it only
        // touches the character that remains.
        if (Global.pers == 1)
        {
            Destroy(heavy);
        }
        if (Global.pers == 2)
        {
            Destroy(pyro);
        }
        // Replaces any value set in the inspector with the object tagged "importantCube";
        // ToMainMenu destroys it at 63 s.
        cube = GameObject.FindGameObjectWithTag("importantCube");

    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator msqtDead()
    {
        yield return new WaitForSeconds(2);
        msqt.GetComponent<Animator>().SetBool("msqtDead", true);
    }
    IEnumerator stabAnim()
    {
        yield return new WaitForSeconds(6);
        if (Global.pers == 1)
        {
            pyro.GetComponent<Animator>().SetBool("stab", true);
        }
        if (Global.pers == 2)
        {
            heavy.GetComponent<Animator>().SetBool("stab", true);
        }


    }

    /// <summary>
    /// The dialogue shares one text box: phrase1 opens it at 9 s, phrases 2 to 4 replace the line
    /// at 12, 16 and 24 s, and phrase5 clears and hides it at 29 s.
    /// </summary>
    IEnumerator phrase1()
    {
        yield return new WaitForSeconds(9);
        textBG.SetActive(true);
        DocImage.SetActive(true);
        text.text = "Good job my friend, good job.";
    }
    IEnumerator phrase2()
    {
        yield return new WaitForSeconds(12);
        text.text = "Now. Give me the knife.";
    }
    IEnumerator docStop()
    {
        yield return new WaitForSeconds(13);
        doc.GetComponent<Animator>().SetBool("docStop", true);
    }
    IEnumerator docTake()
    {
        yield return new WaitForSeconds(15);
        doc.GetComponent<Animator>().SetBool("docTake", true);
    }
    IEnumerator phrase3()
    {
        yield return new WaitForSeconds(16);
        text.text = "Great! Now, I’m one step closer to regaining my flesh and former power!";
    }
    IEnumerator docWave()
    {
        yield return new WaitForSeconds(22);
        doc.GetComponent<Animator>().SetBool("wave", true);
    }
    IEnumerator phrase4()
    {
        yield return new WaitForSeconds(24);
        text.text = "Maybe we’ll meet again my friend, but for now - you have served The Prince of Darkness a great favor, addio!";
    }
    IEnumerator PentagramAppear()
    {
        yield return new WaitForSeconds(26);
        // Moves the pentagram to the marker object before its animator starts.
        pentagram.transform.position = empty.transform.position;
        pentagram.GetComponent<Animator>().enabled = true;
        fr_s.Play();
        bk_s.Play();
    }
    IEnumerator phrase5()
    {
        yield return new WaitForSeconds(29);
        text.text = null;
        DocImage.SetActive(false);
        textBG.SetActive(false);
    }
    IEnumerator DocDestroy()
    {
        yield return new WaitForSeconds(31);
        // Both lights are detached before doc is destroyed, because destroying an object also
        // destroys its children. Only lightEmit is then moved to the marker position.
        lightEmit.transform.parent = null;
        lightEmit2.transform.parent = null;
        lightEmit.transform.position = empty.transform.position;
        Destroy(doc);
        Destroy(knife);


    }
    IEnumerator LogoSet()
    {
        yield return new WaitForSeconds(36);
        canvas.GetComponent<Image>().enabled = true;

    }
    IEnumerator LogoBlack()
    {
        yield return new WaitForSeconds(38);
        canvas2.GetComponent<Animator>().enabled = true;

    }
    /// <summary>
    /// Each credit shows for 3 s with a 2 s gap: 41 to 44, 46 to 49, 51 to 54 and 56 to 59 s.
    /// </summary>
    IEnumerator credits1Set()
    {
        yield return new WaitForSeconds(41);
        credits1.SetActive(true);

    }
    IEnumerator credits1SetBack()
    {
        yield return new WaitForSeconds(44);
        credits1.SetActive(false);

    }
    IEnumerator credits2Set()
    {
        yield return new WaitForSeconds(46);
        credits2.SetActive(true);

    }
    IEnumerator credits2SetBack()
    {
        yield return new WaitForSeconds(49);
        credits2.SetActive(false);

    }
    IEnumerator credits3Set()
    {
        yield return new WaitForSeconds(51);
        credits3.SetActive(true);

    }
    IEnumerator credits3SetBack()
    {
        yield return new WaitForSeconds(54);
        credits3.SetActive(false);

    }
    IEnumerator credits4Set()
    {
        yield return new WaitForSeconds(56);
        credits4.SetActive(true);

    }
    IEnumerator credits4SetBack()
    {
        yield return new WaitForSeconds(59);
        credits4.SetActive(false);

    }
    IEnumerator ToMainMenu()
    {
        yield return new WaitForSeconds(63);
        Destroy(cube);
        Debug.Log("stop here");
        // Index 0 is the first scene in the build list.
        SceneManager.LoadScene(0);

    }
}
