/*
 * Clicking this object picks the heavy: it stores 2 in Global.pers, enables heavy's look and move
 * scripts, raises cam to depth 2, opens the capsule and hides the cursor.
 */
using UnityEngine;

public class CryochamberSelectHeavy : MonoBehaviour
{
    public GameObject heavy;
    public Camera cam;
    public GameObject capsule;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        Global.pers = 2;
        heavy.GetComponent<MouseLook>().enabled = true;
        heavy.GetComponent<MoveScript>().enabled = true;
        cam.depth = 2;
        capsule.GetComponent<Animator>().SetBool("openPyro", true);
        Cursor.visible = false;
    }
}
