using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public int power = 20;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
