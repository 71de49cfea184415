/*
 * Shows a skill cooldown as the fill of this Image. At Start it resolves a type from the name of
 * skillSource and finds a live object of that type. It then reads that object's public CDtime and
 * SkillCD fields through reflection. Each frame the fill is set to 1 minus CDtime divided by
 * SkillCD.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

[RequireComponent(typeof(Image))]
public class SkillUI : MonoBehaviour
{

    public static SkillUI Instance { get; private set; }

    public Object skillSource;   // ลาก FireStrike.cs เป็น MonoScript
    public Image _fillImage;

    MonoBehaviour _instance;
    FieldInfo _cdField;
    FieldInfo _maxField;

    void Awake() => Instance = this;

    void Start()
    {
        _fillImage = GetComponent<Image>();
        if (skillSource != null)
        {
            // Only the asset's name is passed, so the lookup succeeds only if a type of exactly
            // that name is visible; otherwise Update returns early every frame.
            System.Type t = System.Type.GetType(skillSource.name);
            if (t != null)
            {
                _instance = FindObjectOfType(t) as MonoBehaviour;
                _cdField = t.GetField("CDtime");
                _maxField = t.GetField("SkillCD");
            }
        }
    }

    void Update()
    {
        if (_instance == null || _cdField == null || _maxField == null)
            return;

        float cd = (float)_cdField.GetValue(_instance);   // วินาทีที่เหลือ
        float max = (float)_maxField.GetValue(_instance); // วินาทีทั้งหมด
        if (max > 0f)
            _fillImage.fillAmount = Mathf.Clamp01(1f - (cd / max));        // 0 → 1
    }
}
