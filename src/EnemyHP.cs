/*
 * A component whose Start and Update methods are empty, so it adds no behavior.
 */
using UnityEngine;

public class EnemyHP : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
