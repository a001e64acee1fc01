/*
 * Melee enemy that chases the player with its NavMeshAgent while within MaxDistance and, when
 * within the agent's stopping distance, hits for power. The setHitReady coroutine then re-arms
 * ready after one second. Bullets entering its trigger subtract their power from hp and are
 * destroyed, and hp at zero or below destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class SoldierScript : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject player;
    public float MaxDistance = 10;
    public int hp = 100;
    public int power = 10;
    public bool ready = true;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (player != null)
        {
            float distance = (player.transform.position - transform.position).magnitude;
            if (distance < MaxDistance)
            {
                agent.destination = player.transform.position;
            }
            // For example, at 10 per hit and one hit per second, a 100 hp player dies on the tenth
            // hit, nine seconds after the first.
            if (distance <= agent.stoppingDistance && ready == true)
            {
                player.GetComponent<PlayerProperties>().hp -= power;
                ready = false;
                StartCoroutine(setHitReady());
            }
        }
    }
    IEnumerator setHitReady()
    {
        yield return new WaitForSeconds(1);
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
