/*
 * Drives the boss each frame from its distance to the player: it chases when close or while the
 * laser recharges, fires the laser in the middle band, and punches within stopping distance.
 * Damage lands once per animation cycle, using attack and laser as latches that reset when the
 * animator re-enters the attack or LaserShoot states, and a coroutine re-arms the laser after 30
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BossScript : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject player;
    public float MaxDistance = 10;
    public float MaxLaser = 20;
    Animator anim;
    public bool attack;
    public bool laser;
    public bool laserReady = true;
    public GameObject laserBeam;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        laserBeam.GetComponent<LineRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(player != null)
        {
            float distance = (player.transform.position - transform.position).magnitude;
            Debug.Log(distance);
            // With MaxDistance 10 and MaxLaser 20, a distance of 15 means chasing only while
            // laserReady is false; otherwise the boss stops to fire.
            if (distance < MaxDistance || (distance > MaxDistance && distance < MaxLaser && !laserReady))
            {
                agent.destination = player.transform.position;
                agent.speed = 10f;
            }
            else
            {
                agent.speed = 0;
            }
            if(distance > MaxDistance && distance < MaxLaser && laserReady)
            {
                agent.speed = 0;
                anim.SetBool("laser", true);
                laserBeam.GetComponent<LineRenderer>().enabled = true;
            }
            else
            {
                anim.SetBool("laser", false);
                laserBeam.GetComponent<LineRenderer>().enabled = false;
            }
            // This check comes last, so at punch range it sets speed to 0 after the chase branch
            // set 10.
            if (distance <= agent.stoppingDistance)
            {
                agent.speed = 0;
                anim.SetBool("attack", true);
            }
            else
            {
                anim.SetBool("attack", false);
            }
        }
        // The attack flag makes the punch damage apply once per pass through the done state; a
        // punch also re-arms the laser.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("done") && attack == false)
        {
            attack = true;
            player.GetComponent<PlayerProperties>().hp -= GetComponent<BossProperties>().powerPunch;
            laserReady = true;
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("attack"))
        {
            attack = false;
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("LaserDone") && laser == false)
        {
            laser = true;
            player.GetComponent<PlayerProperties>().hp -= GetComponent<BossProperties>().powerLaser;
            laserReady = false;
            anim.SetBool("laser", false);
            laserBeam.GetComponent<LineRenderer>().enabled = false;
            StartCoroutine(setLaserReady());
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("LaserShoot"))
        {
            laser = false;
        }
        // Speeds between 0 and 3.5 leave the run flag unchanged.
        if(agent.speed >= 3.5f)
        {
            anim.SetBool("run", true);
        }
        if(agent.speed <= 0f)
        {
            anim.SetBool("run", false);
        }
        
    }
    IEnumerator setLaserReady()
    {
        yield return new WaitForSeconds(30f);
        if (laserReady == false)
        {
            laserReady = true;
        }
    }
}
