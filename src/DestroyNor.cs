/*
 * Removes its GameObject at startup when the difficulty is Normal or Easy, so it remains only
 * under other difficulties.
 */
using UnityEngine;

public class DestroyNor : MonoBehaviour
{
    void Start()
    {
        if (Option.Instance.currentDiff == Option.Difficulty.Normal || Option.Instance.currentDiff == Option.Difficulty.Easy)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        
    }
}
