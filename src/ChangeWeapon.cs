/*
 * Switches the player's active weapon with keys 1 to 5 for HG, AR, SG, PG and the character's
 * UltWeapon. Each choice enables that weapon's fire script and raises its camera depth to 3, while
 * the rest are disabled and set to -1, and the HUD sprite is updated. SG and PG must be picked up
 * first: entering a tagged pickup trigger sets a near flag and shows a prompt, and pressing E
 * destroys the pickup and marks it owned. While TurnOffAll is true, every weapon is switched off
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeWeapon : MonoBehaviour
{
    public bool plasmaOwned;
    public bool shotgunOwned;
    public GameObject UltWeapon;
    public Camera Ultcam;
    public GameObject HG;
    public Camera HGcam;
    public GameObject AR;
    public Camera ARcam;
    public GameObject SG;
    public Camera SGcam;
    public GameObject PG;
    public Camera PGcam;
    public bool nearSG;
    public bool nearPG;
    public GameObject shotgunPickup;
    public GameObject plasmaPickup;
    public bool TurnOffAll = false;
    public Sprite hgsprite;
    public Sprite arsprite;
    public Sprite sgsprite;
    public Sprite pgsprite;
    public Image weapon;
    public GameObject nearCanvas;
    /// <summary>
    /// Starts with HG active; the Alpha1 branch in Update repeats this block, so both must be
    /// changed together.
    /// </summary>
    void Start()
    {
        HG.GetComponent<FirescriptAR>().enabled = true;
        // A camera with higher depth renders later, so depth 3 draws this weapon's view over
        // cameras at -1.
        HGcam.depth = 3;
        AR.GetComponent<FirescriptAR>().enabled = false;
        ARcam.depth = -1;
        SG.GetComponent<FirescriptSG>().enabled = false;
        SGcam.depth = -1;
        PG.GetComponent<FirescriptPG>().enabled = false;
        PGcam.depth = -1;
        Ultcam.depth = -1;
        // Global.pers decides which fire script UltWeapon carries: FirescriptFT for 1 and
        // FirescriptMG for 2; any other value touches neither.
        if (Global.pers == 1)
        {
            UltWeapon.GetComponent<FirescriptFT>().enabled = false;
        }
        if(Global.pers == 2)
        {
            UltWeapon.GetComponent<FirescriptMG>().enabled = false;
        }
        weapon.GetComponent<Image>().sprite = hgsprite;
    }

    // Update is called once per frame
    void Update()
    {
        // Each branch rewrites the whole set of scripts and depths, so if several keys go down in
        // one frame, the branch checked last wins.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            HG.GetComponent<FirescriptAR>().enabled = true;
            HGcam.depth = 3;
            AR.GetComponent<FirescriptAR>().enabled = false;
            ARcam.depth = -1;
            SG.GetComponent<FirescriptSG>().enabled = false;
            SGcam.depth = -1;
            PG.GetComponent<FirescriptPG>().enabled = false;
            PGcam.depth = -1;
            Ultcam.depth = -1;
            if (Global.pers == 1)
            {
                UltWeapon.GetComponent<FirescriptFT>().enabled = false;
            }
            if (Global.pers == 2)
            {
                UltWeapon.GetComponent<FirescriptMG>().enabled = false;
            }
            weapon.GetComponent<Image>().sprite = hgsprite;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            AR.GetComponent<FirescriptAR>().enabled = true;
            ARcam.depth = 3;
            HG.GetComponent<FirescriptAR>().enabled = false;
            HGcam.depth = -1;
            SG.GetComponent<FirescriptSG>().enabled = false;
            SGcam.depth = -1;
            PG.GetComponent<FirescriptPG>().enabled = false;
            PGcam.depth = -1;
            Ultcam.depth = -1;
            if (Global.pers == 1)
            {
                UltWeapon.GetComponent<FirescriptFT>().enabled = false;
            }
            if (Global.pers == 2)
            {
                UltWeapon.GetComponent<FirescriptMG>().enabled = false;
            }
            weapon.GetComponent<Image>().sprite = arsprite;
        }
        // Ignored until the shotgun has been picked up with E near its pickup.
        if (Input.GetKeyDown(KeyCode.Alpha3) && shotgunOwned == true)
        {
            SG.GetComponent<FirescriptSG>().enabled = true;
            SGcam.depth = 3;
            AR.GetComponent<FirescriptAR>().enabled = false;
            ARcam.depth = -1;
            HG.GetComponent<FirescriptAR>().enabled = false;
            HGcam.depth = -1;
            PG.GetComponent<FirescriptPG>().enabled = false;
            PGcam.depth = -1;
            Ultcam.depth = -1;
            if (Global.pers == 1)
            {
                UltWeapon.GetComponent<FirescriptFT>().enabled = false;
            }
            if (Global.pers == 2)
            {
                UltWeapon.GetComponent<FirescriptMG>().enabled = false;
            }
            weapon.GetComponent<Image>().sprite = sgsprite;
        }
      
        if (Input.GetKeyDown(KeyCode.Alpha4) && plasmaOwned == true)
        {
            PG.GetComponent<FirescriptPG>().enabled = true;
            PGcam.depth = 3;
            AR.GetComponent<FirescriptAR>().enabled = false;
            ARcam.depth = -1;
            SG.GetComponent<FirescriptSG>().enabled = false;
            SGcam.depth = -1;
            HG.GetComponent<FirescriptAR>().enabled = false;
            HGcam.depth = -1;
            Ultcam.depth = -1;
            if (Global.pers == 1)
            {
                UltWeapon.GetComponent<FirescriptFT>().enabled = false;
            }
            if (Global.pers == 2)
            {
                UltWeapon.GetComponent<FirescriptMG>().enabled = false;
            }
            weapon.GetComponent<Image>().sprite = pgsprite;
        }
        // Unlike the other branches, this one leaves the HUD sprite unchanged.
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            if (Global.pers == 1)
            {
                UltWeapon.GetComponent<FirescriptFT>().enabled = true;
            }
            if (Global.pers == 2)
            {
                UltWeapon.GetComponent<FirescriptMG>().enabled = true;
            }
            Ultcam.depth = 3;
            HG.GetComponent<FirescriptAR>().enabled = false;
            HGcam.depth = -1;
            AR.GetComponent<FirescriptAR>().enabled = false;
            ARcam.depth = -1;
            SG.GetComponent<FirescriptSG>().enabled = false;
            SGcam.depth = -1;
            PG.GetComponent<FirescriptPG>().enabled = false;
            PGcam.depth = -1;
        }
        // Checked after the key branches, so while true it overrides any selection made this frame
        // and clears the HUD sprite.
        if(TurnOffAll == true)
        {
            HG.GetComponent<FirescriptAR>().enabled = false;
            HGcam.depth = -1;
            AR.GetComponent<FirescriptAR>().enabled = false;
            ARcam.depth = -1;
            SG.GetComponent<FirescriptSG>().enabled = false;
            SGcam.depth = -1;
            PG.GetComponent<FirescriptPG>().enabled = false;
            PGcam.depth = -1;
            Ultcam.depth = -1;
            if (Global.pers == 1)
            {
                UltWeapon.GetComponent<FirescriptFT>().enabled = false;
            }
            if (Global.pers == 2)
            {
                UltWeapon.GetComponent<FirescriptMG>().enabled = false;
            }
            weapon.GetComponent<Image>().sprite = null;
        }
        // If the player stands inside both pickup triggers, one E press takes both.
        if (Input.GetKeyDown(KeyCode.E) && nearSG == true)
        {
            Destroy(shotgunPickup);
            shotgunOwned = true;
            nearCanvas.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.E) && nearPG == true)
        {
            Destroy(plasmaPickup);
            plasmaOwned = true;
            nearCanvas.SetActive(false);
        }
    }
    /// <summary>
    /// The tag decides which pickup the player is standing at; both share the same prompt canvas.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Shotgun")
        {
            nearSG = true;
            nearCanvas.SetActive(true);
        }
        if (col.gameObject.tag == "Plasma")
        {
            nearPG = true;
            nearCanvas.SetActive(true);
        }
        
    }
    /// <summary>
    /// Leaving either pickup hides the shared prompt, even if the player is still inside the other
    /// pickup's trigger.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Shotgun")
        {
            nearSG = false;
            nearCanvas.SetActive(false);
        }
        if (col.gameObject.tag == "Plasma")
        {
            nearPG = false;
            nearCanvas.SetActive(false);
        }
    }
}
