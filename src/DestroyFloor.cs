using UnityEngine;

public class DestroyFloor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "GroundPieces")
        {
            Destroy(gameObject);
        }
    }
}
