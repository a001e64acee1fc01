/*
 * Turns the object about its up axis as the mouse moves sideways.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100;

    void Update()
    {
        transform.Rotate(0, Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime, 0);
    }
}
