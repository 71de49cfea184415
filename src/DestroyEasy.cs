/*
 * Removes its GameObject at startup when the current difficulty option is Easy.
 */
using UnityEngine;

public class DestroyEasy : MonoBehaviour
{
    void Start()
    {
        if  (Option.Instance.currentDiff == Option.Difficulty.Easy)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        
    }
}
