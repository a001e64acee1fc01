/*
 * When Global.pers is 2, makes this object the player target of the three enemies' SoldierScript,
 * ShahidScript and ShooterScript. For any other value it destroys itself in Awake.
 */
using UnityEngine;

public class LevelStartHeavyNormal : MonoBehaviour
{
    public GameObject empty;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    private void Awake()
    {
        if (Global.pers != 2)
        {   
            Destroy(gameObject);
        }
        else
        {
            Debug.Log("it works");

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
