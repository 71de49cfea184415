/*
 * Drives a stamina bar that floats beside a target. Update writes Datasana's stamina ratio into
 * the material's _FillAmount and records _FullTime once when the bar becomes full. LateUpdate
 * places the bar on the side given by Movesana.Fright and mirrors it on X when the player faces
 * left.
 */
using UnityEngine;

public class Soto : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(-0.9f, 0.25f, 0f);
    public Vector3 flipedoffset = new Vector3(0.9f, 0.25f, 0f);

    // สเกลปกติ
    public Vector3 baseScale = new Vector3(0.4f, 0.4f, 0.4f);
    // เมื่อหันซ้าย → พลิกแกน X เพื่อให้สัญลักษณ์ไม่ขึ้นหัว
    public Vector3 flipedScale = new Vector3(-0.4f, 0.4f, 0.4f);

    private Material barMaterial;
    /// <summary>
    /// Remembers whether the previous frame was already full, so _FullTime is stamped only on the
    /// transition to full and not every frame.
    /// </summary>
    private bool wasFull;
    Transform playerposition;
    GameObject Pplayer;

    void Start()
    {
        // ดึง Material instance ของตัว PowerBar (ไม่เปลี่ยนต้นฉบับ)
        Renderer rend = GetComponent<Renderer>();
        if (rend != null)
            barMaterial = rend.material;
        
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Start needs an object tagged Player to exist; if there is none, this line throws.
        playerposition = player.transform;
    }

    void Update()
    {
        // อัปเดตปริมาณ fill ตาม Stamina ปัจจุบัน
        float currentStamina = Datasana.Instance.Stamina;
        float maxStamina = Datasana.Instance.maxStamina;
        // For example, 30 stamina of 120 gives 0.25, and anything above the maximum is capped at
        // 1.
        float fillPercent = Mathf.Clamp01(currentStamina / maxStamina);

        // ตั้งค่า shader property _FillAmount
        if (barMaterial != null)
        {
            barMaterial.SetFloat("_FillAmount", fillPercent);

            // ถ้าเพิ่งเต็ม (จาก <1 → ≥1) ให้ตั้ง _FullTime ด้วย
            if (fillPercent >= 1f && !wasFull)
            {
                // ตั้ง time ปัจจุบันให้ shader รู้ว่าเิริ่มเมื่อไร
                barMaterial.SetFloat("_FullTime", Time.time);
                wasFull = true;
            }
            else if (fillPercent < 1f)
            {
                // Clearing the flag here lets the next refill stamp a fresh _FullTime.
                wasFull = false;
            }
        }
    }

    /// <summary>
    /// Runs in LateUpdate so the bar is placed after the target has moved this frame, which avoids
    /// a one-frame lag.
    /// </summary>
    void LateUpdate()
    {
        // อัพเดต position ตาม target
        if (target != null)
        {
            if (Movesana.Instance.Fright)
            {
                transform.position = target.position + offset;
            }
            else
            {
                transform.position = target.position + flipedoffset;
            }

            // The world rotation is forced to identity so the bar stays level whatever the target
            // does.
            transform.rotation = Quaternion.identity;

            // ปรับ localScale.x ตามทิศหน้า
            if (Movesana.Instance.Fright)
                // หันขวา → สเกลปกติ
                transform.localScale = baseScale;
            else
                // หันซ้าย → พลิกซ้าย-ขวา
                transform.localScale = flipedScale;
        }
    }
}
