using UnityEngine;

/// <summary>
/// Aim and lock-on: the right button locks the Enemy-tagged object nearest the pointer, or releases
/// the lock. targetPos is the target's position, else the pointer's.
/// </summary>
public class Mouseca : MonoBehaviour
{
    public static Mouseca Instance { get; private set; }

    /// <summary>
    /// The lock marker (a LockRota object); hidden while nothing is locked.
    /// </summary>
    public GameObject LockMark;
    public float lockRange = 3f;

    public GameObject TargEnemy;
    private Vector3 mousePos;
    public Vector3 targetPos;
    public bool isManualAim;
    public bool mouseright = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (LockMark != null) LockMark.SetActive(false);
    }

    void Update()
    {
        if (ESCSTOP.Instance.isPaused) return;

        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0f;

        // A destroyed or hidden target releases the lock by itself.
        bool locked = TargEnemy != null && TargEnemy.activeInHierarchy;
        if (!locked) Release();
        if (Input.GetMouseButtonDown(1))
        {
            if (locked) Release();
            else Lock();
        }

        isManualAim = Input.GetMouseButton(1) && TargEnemy == null;
        targetPos = (TargEnemy != null) ? TargEnemy.transform.position : mousePos;
        mouseright = targetPos.x > Movesana.Instance.transform.position.x;
    }

    void Lock()
    {
        float best = lockRange;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            float d = Vector2.Distance(enemy.transform.position, mousePos);
            if (d <= best)
            {
                best = d;
                TargEnemy = enemy;
            }
        }
        if (TargEnemy != null && LockMark != null)
        {
            LockMark.SetActive(true);
            LockRota rota = LockMark.GetComponent<LockRota>();
            rota.Setup(TargEnemy.transform, rota.offset);
        }
    }

    void Release()
    {
        TargEnemy = null;
        if (LockMark != null) LockMark.SetActive(false);
    }
}
