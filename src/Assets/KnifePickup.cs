/*
 * Lets the player pick up this object. While an object tagged "Player" is inside the trigger, a
 * prompt is shown. Pressing E hides the prompt, shows a dialogue box with a portrait and one line
 * of text, sets StopText.textDestroy and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifePickup : MonoBehaviour
{
    public bool near;
    public GameObject nearCanvas;
    public Text text;
    public GameObject textImage;
    public GameObject DocImage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.E)&&near == true)
        {
            // Disabled before Destroy, which only takes effect at the end of the frame.
            gameObject.GetComponent<BoxCollider>().enabled = false;

            nearCanvas.SetActive(false);
            textImage.SetActive(true);
            DocImage.SetActive(true);
            text.text = "Use this blade to gather leftover daemonium from nest’s remains.";
            StopText.textDestroy = true;
            Destroy(gameObject);


        }
        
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
}
