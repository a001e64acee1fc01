/*
 * Enemy that never moves: while the player is within MaxDistance it subtracts power from the
 * player's hp, then the setShotReady coroutine keeps ready false for fireRate seconds before it
 * can fire again. Bullets entering its trigger subtract their power from hp and are destroyed, and
 * hp at zero or below destroys it.
 */
using System.Collections;
using UnityEngine;

public class ShooterScript : MonoBehaviour
{
    public GameObject player;
    public float MaxDistance = 30;
    public float fireRate = 2;
    public int hp = 60;
    public int power = 5;
    public bool ready = true;

    void Update()
    {
        if (player != null)
        {
            float distance = (player.transform.position - transform.position).magnitude;
            if (distance < MaxDistance && ready == true)
            {
                player.GetComponent<PlayerProperties>().hp -= power;
                ready = false;
                StartCoroutine(setShotReady());
            }
        }
    }
    IEnumerator setShotReady()
    {
        yield return new WaitForSeconds(fireRate);
        ready = true;
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "bullet")
        {
            hp -= col.gameObject.GetComponent<BulletScript>().power;
            Destroy(col.gameObject);
        }
        if (hp <= 0)
        {
            Destroy(gameObject);
        }
    }
}
