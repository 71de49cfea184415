using UnityEngine;

/// <summary>
/// The main camera follows the player at offset. Space switches between the two tracking modes:
/// smooth (eases toward the player) and fixed (stays locked on it). TriggerShake adds a random
/// offset for a while, fading by damping per second; it runs on unscaled time so that a shake at
/// death still ends once time stops.
/// </summary>
public class Cameracol : MonoBehaviour
{
    public static Cameracol Instance { get; private set; }

    public Transform target;
    public Vector3 offset = new Vector3(0f, 1f, -10f);
    public float smoothSpeed = 5f;
    public bool smooth = true;

    private Vector3 followPos;
    private float shakeTime;
    private float shakeMagnitude;
    private float shakeDamping;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        followPos = (target != null) ? target.position + offset : transform.position;
        transform.position = followPos;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) smooth = !smooth;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            Vector3 goal = target.position + offset;
            followPos = smooth ? Vector3.Lerp(followPos, goal, smoothSpeed * Time.deltaTime) : goal;
        }

        Vector3 shake = Vector3.zero;
        if (shakeTime > 0f)
        {
            shakeTime -= Time.unscaledDeltaTime;
            shake = (Vector3)Random.insideUnitCircle * shakeMagnitude;
            shakeMagnitude = Mathf.Lerp(shakeMagnitude, 0f, shakeDamping * Time.unscaledDeltaTime);
        }
        transform.position = followPos + shake;
    }

    /// <summary>
    /// Shakes the camera for duration seconds, starting magnitude units wide (Damaged).
    /// </summary>
    public void TriggerShake(float duration, float magnitude, float damping)
    {
        shakeTime = duration;
        shakeMagnitude = magnitude;
        shakeDamping = damping;
    }
}
