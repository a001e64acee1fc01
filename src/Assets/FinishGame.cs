using UnityEngine;

public class FinishGame : MonoBehaviour
{
    public bool near;
    public bool finita;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(finita)
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

            
        }
        if (Input.GetKeyDown(KeyCode.E) && near == true && finita == true)
        {
            Debug.Log("it works");

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        near = true;


    }
    private void OnTriggerExit(Collider other)
    {
        near = false;


    }
}
