/*
 * Spins the object about its z axis at rotationSpeed degrees per second and, once Setup supplies a
 * target, pins it to that target's position plus offset every frame.
 */
using UnityEngine;

public class LockRota : MonoBehaviour
{
    private Transform targetEnemyTransform;
    public float rotationSpeed = 40f;
    public Vector3 offset = Vector3.zero; //允許 Inspector 進行偏移微調
    void Start() { }

    void Update()
    {
        if (targetEnemyTransform != null)
        {
            transform.position = targetEnemyTransform.position + offset;
        }

        transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
    }

    public void Setup(Transform target, Vector3 offsetValue)
    {
        targetEnemyTransform = target;
        offset = offsetValue;
    }
}
