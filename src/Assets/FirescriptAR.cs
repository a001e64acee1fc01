/*
 * Fires one bullet per left click from BulletSpawn's position along its forward axis while ammo
 * lasts, and redraws the ammo label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirescriptAR : MonoBehaviour
{
    public float speed = 500;
    public int ammo = 30;
    public GameObject BulletSpawn;
    public GameObject Bullet;
    public Text ammoStat;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0) && ammo > 0)
        {
            GameObject Bullet_Temp;
            Bullet_Temp = Instantiate(Bullet, BulletSpawn.transform.position, Quaternion.identity);
            Bullet_Temp.GetComponent<Rigidbody>().velocity = BulletSpawn.transform.forward * speed;

            // Each bullet is removed two seconds after it spawns, whether or not it hit anything.
            Destroy(Bullet_Temp, 2.0f);
            ammo--;
        }
        ammoStat.text = ("ammo =" + ammo.ToString());

    }
}
