/*
 * Returns a pooled effect object to its pool after a delay. Calling StartCountdown again cancels
 * any pending return, so only the latest delay counts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Pool;

public class EffectDelayReturn : MonoBehaviour
{
    public IObjectPool<GameObject> targetPool;

    public void StartCountdown(float delay)
    {
        StopAllCoroutines();
        StartCoroutine(DelayReturn(delay));
    }

    IEnumerator DelayReturn(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (targetPool != null)
        {
            targetPool.Release(this.gameObject);
        }
    }
}
