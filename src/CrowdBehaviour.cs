using UnityEngine;

public class CrowdBehaviour : MonoBehaviour
{
    public int CrowdStance;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<Animator>().SetInteger("DanceStance", CrowdStance);
    }
}
