/*
 * Each frame moves this object onto the chosen character, picked in Start from Global.pers: 1
 * selects pyro, 2 heavy, any other value keeps pers as assigned.
 */
using UnityEngine;

public class ChangeLaserPosition : MonoBehaviour
{
    public GameObject pyro;
    public GameObject heavy;
    public GameObject pers;
    void Start()
    {
        if(Global.pers == 1)
        {
            pers = pyro;
        }
        if(Global.pers == 2)
        {
            pers = heavy;
        }
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = pers.transform.position;
    }
}
