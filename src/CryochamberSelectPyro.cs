/*
 * Clicking this object picks the pyro: it stores 1 in Global.pers, enables its look and move
 * scripts, raises cam and opens the capsule.
 */
using UnityEngine;

public class CryochamberSelectPyro : MonoBehaviour
{
    public GameObject pyro;
    public Camera cam;
    public GameObject capsule;
    void Start()
    {
        // The cursor is shown so the player can click a chamber, then hidden on selection.
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown ()
    {
        Global.pers = 1;
        pyro.GetComponent<MouseLook>().enabled = true;
        pyro.GetComponent<MoveScript>().enabled = true;
        cam.depth = 2;
        capsule.GetComponent<Animator>().SetBool("openPyro", true);
        Debug.Log("it works");
        Cursor.visible = false;
    }
}
