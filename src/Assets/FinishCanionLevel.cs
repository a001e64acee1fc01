/*
 * Plays an end-of-level cutscene. While an object tagged "Player" is inside this trigger, a prompt
 * canvas is shown, and pressing E starts the scene. Start disables every animator and keeps this
 * object's rigidbody kinematic without gravity, so nothing moves until E is pressed. On E, Update
 * raises the cutscene camera, lets this object fall, starts the platform and the chosen character
 * walking, and launches four timed coroutines. Global.pers picks the character (1 drives pyro, 2
 * drives heavy), and the coroutines then stop, restart and stop that walk and enable the capsule
 * animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishCanionLevel : MonoBehaviour
{
    public Camera targetCam;
    /// <summary>
    /// Set only by trigger events from objects tagged "Player"; Update needs it true before E does
    /// anything.
    /// </summary>
    public bool near;
    public GameObject platform;
    public GameObject pyro;
    public GameObject heavy;

    public GameObject capsule;
    public float timer = 70;

    public GameObject nearCanvas;
    // Start is called before the first frame update
    void Start()
    {
        pyro.GetComponent<Animator>().enabled = false;
        heavy.GetComponent<Animator>().enabled = false;
        platform.GetComponent<Animator>().enabled = false;
        capsule.GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

    }
    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {
            near = true;
            nearCanvas.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            near = false;
            nearCanvas.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // This branch and the next differ only in which character animator they drive, chosen by
        // Global.pers.
        if (Input.GetKeyDown(KeyCode.E) && near == true && Global.pers == 1)
        {
            StartCoroutine(setscene());
            StartCoroutine(setscene2());
            StartCoroutine(setscene3());
            StartCoroutine(setscene4());
            // A camera with a higher depth draws on top of cameras with a lower depth, so this
            // camera takes over the view.
            targetCam.depth = 4;
            // Turning off the collider and handing the body to physics makes this object drop
            // under gravity.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            targetCam.GetComponent<Animator>().SetBool("animCam", true);
            platform.GetComponent<Animator>().enabled = true;
            pyro.GetComponent<Animator>().enabled = true;
            pyro.GetComponent<Animator>().SetBool("walkTrue", true);

            nearCanvas.SetActive(false);

        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && Global.pers == 2)
        {
            StartCoroutine(setscene());
            StartCoroutine(setscene2());
            StartCoroutine(setscene3());
            StartCoroutine(setscene4());
            targetCam.depth = 4;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            targetCam.GetComponent<Animator>().SetBool("animCam", true);
            platform.GetComponent<Animator>().enabled = true;
            heavy.GetComponent<Animator>().enabled = true;
            heavy.GetComponent<Animator>().SetBool("walkTrue", true);

            nearCanvas.SetActive(false);

        }



    }
    IEnumerator setscene()
    {

        // Walk timeline for pers 1: walk from 0 s, stop at 3 s, walk again at 6 s (setscene3),
        // stop at 13 s (setscene4). For pers 2 the restart comes at 7 s from setscene2 instead.
        yield return new WaitForSeconds(3);
        if (Global.pers == 1)
        {
            pyro.GetComponent<Animator>().SetBool("walkTrue", false);
        }
        if (Global.pers == 2)
        {
            heavy.GetComponent<Animator>().SetBool("walkTrue", false);
        }
    }
    IEnumerator setscene2()
    {
        yield return new WaitForSeconds(7);
        if(Global.pers == 2)
        {
            heavy.GetComponent<Animator>().SetBool("walkTrue", true);
            capsule.GetComponent<Animator>().enabled = true;
        }

    }
    IEnumerator setscene3()
    {
        yield return new WaitForSeconds(6);
        if(Global.pers == 1)
        {
            pyro.GetComponent<Animator>().SetBool("walkTrue", true);
            capsule.GetComponent<Animator>().enabled = true;
        }

    }
    IEnumerator setscene4()
    {
        yield return new WaitForSeconds(13);
        if (Global.pers == 1)
        {
            pyro.GetComponent<Animator>().SetBool("walkTrue", false);
        }
        if (Global.pers == 2)
        {
            heavy.GetComponent<Animator>().SetBool("walkTrue", false);
        }
    }
}
