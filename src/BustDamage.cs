/*
 * Holds a fixed tick array and has empty Start and Update methods.
 */
using UnityEngine;

public class BustDamage : MonoBehaviour
{
    int[] Ticks = new int[] {4,3,2 , 3,2,1 , 5,2 };

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
