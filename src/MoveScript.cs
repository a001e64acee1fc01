/*
 * Moves the object along its own x and z axes by input, speed units per second.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    public float speed = 10;

    void Update()
    {
        transform.Translate(Input.GetAxis("Horizontal") * speed * Time.deltaTime, 0, Input.GetAxis("Vertical") * speed * Time.deltaTime);
    }
}
