/*
 * Spins the object about its z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class LockRotation : MonoBehaviour
{
    public float rotationSpeed = -110;

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
    }
}
