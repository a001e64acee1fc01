/*
 * Enemy that steers its NavMeshAgent toward the player while within MaxDistance and, once within
 * the agent's stopping distance, subtracts its power from the player's hp and destroys itself. A
 * bullet entering its trigger subtracts the bullet's power from hp and is destroyed, and hp at
 * zero or below destroys the enemy.
 */
using UnityEngine;
using UnityEngine.AI;

public class ShahidScript : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject player;
    public float MaxDistance = 15;
    public int hp = 40;
    public int power = 50;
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
            if (distance <= agent.stoppingDistance)
            {
                Debug.Log("boom");
                player.GetComponent<PlayerProperties>().hp -= power;
                Destroy(gameObject);
            }
        }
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
