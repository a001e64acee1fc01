/*
 * Keeps this character only when Global.pers is 1 and otherwise destroys it in Awake. When kept,
 * it moves to the marker's position and becomes the target of the enemy's BossScript.
 */
using UnityEngine;

public class LevelStartPyro : MonoBehaviour
{
    public GameObject empty;
    public GameObject enemy;
    private void Awake()
    {
        if(Global.pers!=1)
        Destroy(gameObject);
        else
        {
            transform.position = empty.transform.position;
            enemy.GetComponent<BossScript>().player = gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
