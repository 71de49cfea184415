/*
 * Builds one object pool per effect prefab when the first instance wakes, and exposes those pools
 * through the static Instance. A later duplicate destroys its own game object before creating any
 * pool. Each object a pool creates carries an EffectDelayReturn that points back at that same
 * pool, so calling StartCountdown on it releases it later. Getting an object activates it and
 * shows its SpriteRenderer. Releasing it hides the renderer, detaches the object from its parent
 * and deactivates it.
 */
using System;
using UnityEngine;
using UnityEngine.Pool;

public class Objectpool : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject Busteffectfab;
    public GameObject ATKEffectfab;
    public GameObject BALLeffectfab;
    public GameObject Dustffectfab;
    public GameObject Tanefab;

    public GameObject DamagedEffectfab;
    public GameObject DamagedBALLefffab;
    public static Objectpool Instance { get; private set; }

    // Pools
    public IObjectPool<GameObject> BustPool { get; private set; }
    public IObjectPool<GameObject> AtkPool { get; private set; }
    public IObjectPool<GameObject> BallPool { get; private set; }
    public IObjectPool<GameObject> DustPool { get; private set; }
    public IObjectPool<GameObject> TanePool { get; private set; }
    public IObjectPool<GameObject> DamagedEffectPool { get; private set; }
    public IObjectPool<GameObject> DamagedBALLeffPool { get; private set; }
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // The lambda reads the property only when createFunc runs, after this assignment has
        // finished. Passing BustPool itself here would hand createFunc null, because the property
        // is not set yet while CreatePool runs.
        BustPool = CreatePool(Busteffectfab, () => BustPool);
        AtkPool = CreatePool(ATKEffectfab, () => AtkPool);
        BallPool = CreatePool(BALLeffectfab, () => BallPool);
        DustPool = CreatePool(Dustffectfab, () => DustPool);
        TanePool = CreatePool(Tanefab, () => TanePool);
        DamagedEffectPool = CreatePool(DamagedEffectfab, () => DamagedEffectPool);
        DamagedBALLeffPool = CreatePool(DamagedBALLefffab, () => DamagedBALLeffPool);
    }

    private IObjectPool<GameObject> CreatePool(GameObject prefab, Func<IObjectPool<GameObject>> getPoolRef)
    {
        // Every pool shares these callbacks. Only the prefab and the pool reference passed in
        // differ.
        return new ObjectPool<GameObject>(
            createFunc: () =>
            {
                GameObject obj = Instantiate(prefab);
                var handle = obj.AddComponent<EffectDelayReturn>();
                handle.targetPool = getPoolRef();
                return obj;
            },

            actionOnGet: (obj) =>
            {
                if (obj == null) return;
                obj.SetActive(true);
                var sr = obj.GetComponent<SpriteRenderer>();
                if (sr != null) sr.enabled = true;
            },

            actionOnRelease: (obj) =>
            {
                var sr = obj.GetComponent<SpriteRenderer>();
                if (sr != null) sr.enabled = false;
                if (obj != null)
                {
                    obj.transform.SetParent(null);
                    obj.SetActive(false);
                }
            },

            actionOnDestroy: (obj) => { if (Application.isPlaying) Destroy(obj); else DestroyImmediate(obj); },
            collectionCheck: false,
            defaultCapacity: 10,
            maxSize: 10000
        );
    }
}
