/*
 * Holds the boss's health and attack strengths; bullet triggers subtract each bullet's power from
 * hp, and holding G and O together sets hp to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossProperties : MonoBehaviour
{
    public int hp = 1000;
    public int powerPunch = 20;
    public int powerLaser = 20;
    public Text hpBossStat;
    void Update()
    {
        if (Input.GetKey(KeyCode.G) && Input.GetKey(KeyCode.O))
        {
            hp = 0;
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "bullet")
        {
            Debug.Log("it collides");
            int hpDown = col.gameObject.GetComponent<BulletScript>().power;
            hp -= hpDown;
            Destroy(col.gameObject);
        }
        // This runs for any trigger, not only bullets, so the health text is refreshed on every
        // entry.
        hpBossStat.text = hp.ToString();
    }
}
