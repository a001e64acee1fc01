/*
 * Fires a volley: one click spawns four bullets, one at each spawn point and moving along that
 * point's forward axis, and costs a single ammo. Firing clears ready, and sgready sets it back one
 * second later, so at most one volley fires per second. The ammo label is refreshed every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirescriptSG : MonoBehaviour
{
    public float speed = 35;
    /// <summary>
    /// Cleared when a volley fires and restored only by sgready; clicks made while it is false are
    /// ignored.
    /// </summary>
    public bool ready = true;
    public int ammo = 16;

    /// <summary>
    /// The spread of a volley comes entirely from the positions and forward directions of these
    /// four transforms.
    /// </summary>
    public GameObject BulletSpawn1;
    public GameObject BulletSpawn2;
    public GameObject BulletSpawn3;
    public GameObject BulletSpawn4;


    public GameObject Bullet;
    public Text ammoStat;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0) && ready == true && ammo > 0)
        {
            GameObject Bullet_Temp;
            Bullet_Temp = Instantiate(Bullet, BulletSpawn1.transform.position, Quaternion.identity);
            Bullet_Temp.GetComponent<Rigidbody>().velocity = BulletSpawn1.transform.forward * speed;

            GameObject Bullet_Temp1;
            Bullet_Temp1 = Instantiate(Bullet, BulletSpawn2.transform.position, Quaternion.identity);
            Bullet_Temp1.GetComponent<Rigidbody>().velocity = BulletSpawn2.transform.forward * speed;

            GameObject Bullet_Temp2;
            Bullet_Temp2 = Instantiate(Bullet, BulletSpawn3.transform.position, Quaternion.identity);
            Bullet_Temp2.GetComponent<Rigidbody>().velocity = BulletSpawn3.transform.forward * speed;

            GameObject Bullet_Temp3;
            Bullet_Temp3 = Instantiate(Bullet, BulletSpawn4.transform.position, Quaternion.identity);
            Bullet_Temp3.GetComponent<Rigidbody>().velocity = BulletSpawn4.transform.forward * speed;

            // Each of the four bullets is removed one second after it spawns.
            Destroy(Bullet_Temp, 1.0f);
            Destroy(Bullet_Temp1, 1.0f);
            Destroy(Bullet_Temp2, 1.0f);
            Destroy(Bullet_Temp3, 1.0f);
            ready = false;
            // A volley costs one ammo, so the default 16 gives 16 volleys of 64 bullets.
            ammo--;
            StartCoroutine(sgready());

        }
        ammoStat.text = ("ammo =" + ammo.ToString());
    }
    IEnumerator sgready()
    {
        yield return new WaitForSeconds(1);
        ready = true;

    }

}
