using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class BossDeathScript : MonoBehaviour
{
    public GameObject msqt;
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        if(msqt.GetComponent<BossProperties>().hp <= 0)
        {
            msqt.GetComponent<NavMeshAgent>().enabled = false;
            msqt.GetComponent<BossScript>().enabled = false;
            Debug.Log("level finished");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
