/*
 * Holding the left mouse button fires a stream. The press schedules Shoot every fireRate seconds
 * and plays the particle effect, and a release or empty ammo cancels both.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirescriptFT : MonoBehaviour
{
    public ParticleSystem ps;
    public float speed = 500;
    public float fireRate = 0.5f;
    public bool on_off;
    public int ammo = 200;
    public GameObject BulletSpawn;
    public GameObject Bullet;
    public Text ammoStat;
    /// <summary>
    /// Stops the particles so the effect does not show before the first press.
    /// </summary>
    private void Awake()
    {
        ps.Stop();
        
    }
    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0) && ammo > 0)
        {

            // The first shot fires at once. With the default 0.5 s rate, holding for 2 s fires at
            // 0, 0.5, 1, 1.5 and 2 s.
            InvokeRepeating("Shoot", 0, fireRate);
            ps.Play();

        }
        else if (Input.GetMouseButtonUp(0) || ammo <= 0)
        {
            CancelInvoke("Shoot");
            ps.Stop();
        }
        ammoStat.text = ("ammo =" + ammo.ToString());
    }
    void Shoot()
    {
        GameObject Bullet_Temp;
        Bullet_Temp = Instantiate(Bullet, BulletSpawn.transform.position, Quaternion.identity);                  // clone the bullet

        Bullet_Temp.GetComponent<Rigidbody>().velocity = BulletSpawn.transform.forward * speed;  // shoot the bullet

        Destroy(Bullet_Temp, 1.0f);
        ammo--;
    }

}
