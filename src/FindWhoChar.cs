/*
 * Gives the face Image to the character's Global component, first looking up an object tagged
 * importantCube if none is assigned; if none is found, nothing is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindWhoChar : MonoBehaviour
{
    public GameObject character;
    public Image face;
    void Start()
    {
        if (character == null)
        {
            character = GameObject.FindGameObjectWithTag("importantCube");
        }

        if (character != null)
        {
            character.GetComponent<Global>().face = face;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
