/*
 * Runs a one-time cutscene before the fight when the player stands in this trigger and presses E.
 * Awake freezes the character animators, stops the audio and makes six part objects kinematic so
 * they stay in place. The trigger callbacks switch near and a prompt canvas on and off, and Update
 * starts the animators, audio and two timed coroutines for whichever character Global.pers
 * selects. Once msqt's animator reaches its "done" state, the parts are released to fall, mainMsqt
 * moves to empty's position, and DoneDone stops the sequence from running again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutsceneBeforeFight : MonoBehaviour
{
    public bool near;
    public GameObject pyro;
    public GameObject heavy;
    public GameObject msqt;
    public GameObject mainMsqt;
    public AudioSource s;
    public GameObject part0;
    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
    public GameObject part4;
    public GameObject part5;
    public GameObject empty;
    /// <summary>
    /// Starts true and is set false after the parts are released, so the "done" check runs once and
    /// entering the trigger again shows no prompt.
    /// </summary>
    public bool DoneDone = true;
    public GameObject nearCanvas;
    void Awake()
    {
        s = GetComponent<AudioSource>();
        s.Stop();

        pyro.GetComponent<Animator>().enabled = false;
        heavy.GetComponent<Animator>().enabled = false;
        msqt.GetComponent<Animator>().enabled = false;
        // Kinematic with no gravity holds each part still until Update releases it.
        part0.GetComponent<Rigidbody>().useGravity = false;
        part0.GetComponent<Rigidbody>().isKinematic = true;
        part1.GetComponent<Rigidbody>().useGravity = false;
        part1.GetComponent<Rigidbody>().isKinematic = true;
        part2.GetComponent<Rigidbody>().useGravity = false;
        part2.GetComponent<Rigidbody>().isKinematic = true;
        part3.GetComponent<Rigidbody>().useGravity = false;
        part3.GetComponent<Rigidbody>().isKinematic = true;
        part4.GetComponent<Rigidbody>().useGravity = false;
        part4.GetComponent<Rigidbody>().isKinematic = true;
        part5.GetComponent<Rigidbody>().useGravity = false;
        part5.GetComponent<Rigidbody>().isKinematic = true;
    }
    void OnTriggerEnter(Collider col)
    {
        // DoneDone gates only entering; leaving still clears near and hides the prompt.
        if(col.gameObject.tag == "Player" && DoneDone == true)
        {
            near = true;
            nearCanvas.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            near = false;
            nearCanvas.SetActive(false);
        }
    }
    void Update()
    {
        // Global.pers 1 plays the pyro branch and 2 the heavy branch; any other value starts
        // nothing. Clearing near at the end means a second E press cannot start the coroutines
        // again.
        if(Input.GetKeyDown(KeyCode.E) && near == true && Global.pers == 1)
        {
            pyro.GetComponent<Animator>().enabled = true;
            msqt.GetComponent<Animator>().enabled = true;
            StartCoroutine(flydown());
            StartCoroutine(stopwalk());
            s.Play();
            // Set during the cutscene and cleared again in the "done" branch for the same
            // character.
            pyro.GetComponent<ChangeWeapon>().TurnOffAll = true;
            nearCanvas.SetActive(false);
            near = false;
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && Global.pers == 2)
        {
            heavy.GetComponent<Animator>().enabled = true;
            msqt.GetComponent<Animator>().enabled = true;
            StartCoroutine(flydown());
            StartCoroutine(stopwalk());
            s.Play();
            heavy.GetComponent<ChangeWeapon>().TurnOffAll = true;
            nearCanvas.SetActive(false);
            near = false;
        }
        // Checked every frame on animator layer 0. Because DoneDone is tested first and set false
        // in this block, the destroyed msqt is not read again.
        if (DoneDone == true && msqt.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("done"))
        {
            Destroy(msqt);
            part0.GetComponent<Rigidbody>().useGravity = true;
            part0.GetComponent<Rigidbody>().isKinematic = false;
            // Detaching lets each part fall on its own, and each is destroyed 4 seconds after
            // release.
            part0.transform.parent = null;
            Destroy(part0, 4f);
            part1.GetComponent<Rigidbody>().useGravity = true;
            part1.GetComponent<Rigidbody>().isKinematic = false;
            part1.transform.parent = null;
            Destroy(part1, 4f);
            part2.GetComponent<Rigidbody>().useGravity = true;
            part2.GetComponent<Rigidbody>().isKinematic = false;
            part2.transform.parent = null;
            Destroy(part2, 4f);
            part3.GetComponent<Rigidbody>().useGravity = true;
            part3.GetComponent<Rigidbody>().isKinematic = false;
            part3.transform.parent = null;
            Destroy(part3, 4f);
            part4.GetComponent<Rigidbody>().useGravity = true;
            part4.GetComponent<Rigidbody>().isKinematic = false;
            part4.transform.parent = null;
            Destroy(part4, 4f);
            part5.GetComponent<Rigidbody>().useGravity = true;
            part5.GetComponent<Rigidbody>().isKinematic = false;
            part5.transform.parent = null;
            Destroy(part5, 4f);
            mainMsqt.transform.position = empty.transform.position;
            DoneDone = false;
            if (Global.pers == 1)
            {
                pyro.GetComponent<Animator>().enabled = false;
                pyro.GetComponent<ChangeWeapon>().TurnOffAll = false;
            }
            if (Global.pers == 2)
            {
                heavy.GetComponent<Animator>().enabled = false;
                heavy.GetComponent<ChangeWeapon>().TurnOffAll = false;
            }
        }
    }
    /// <summary>
    /// Both waits count from the E press: walk turns on at 20 seconds and stopwalk turns it off at
    /// 27, so msqt walks for 7 seconds.
    /// </summary>
    IEnumerator flydown()
    {
        yield return new WaitForSeconds(20f);
        msqt.GetComponent<Animator>().SetBool("walk", true);
    }
    IEnumerator stopwalk()
    {
        yield return new WaitForSeconds(27f);
        msqt.GetComponent<Animator>().SetBool("walk", false);
    }
}
