/*
 * When Global.pers is 1, makes this object the player target of the three enemies' SoldierScript,
 * ShahidScript and ShooterScript. For any other value it destroys itself in Awake.
 */
using UnityEngine;

public class LevelStartPyroNormal : MonoBehaviour
{
    public GameObject empty;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    private void Awake()
    {
        if (Global.pers != 1)
        {
            Destroy(gameObject);
        }
        else
        {
            enemy1.GetComponent<SoldierScript>().player = gameObject;
            enemy2.GetComponent<ShahidScript>().player = gameObject;
            enemy3.GetComponent<ShooterScript>().player = gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
