/*
 * Shows a prompt while an object tagged "Player" is inside this trigger, and on E replaces the
 * current scene with the next one in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinishSceneBunker : MonoBehaviour
{
    public bool near;
    public GameObject nearCanvas;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {
            near = true;
            nearCanvas.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            near = false;
            nearCanvas.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && near == true)
        {

            Debug.Log("it works");
            // Build index plus one: for example, from scene 3 this loads scene 4.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1, LoadSceneMode.Single);

        }

        
    }
}
