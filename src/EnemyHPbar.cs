/*
 * Draws an enemy's health as a horizontal bar. On start it searches, by reflection, the components
 * on its own object and its parents for a field named MonsterHP and one named MaxHP. Each frame it
 * reads the current value and sets the sprite's width in proportion, up to 25 units. It also flips
 * its sprite and the sign of its local x offset against the parent's facing, so the bar stays to
 * the world-left of the parent whichever way it faces.
 */
using UnityEngine;
using System.Reflection;

public class EnemyHPbar : MonoBehaviour
{
    public float currentHP;
    public float maxHP;
    SpriteRenderer sr;
    FieldInfo hpField;
    Component enemyScript;

   void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        FindHPFields();
    }

    void Update()
    {
        // Until FindHPFields has found a MonsterHP field, the bar keeps whatever size it had.
        if (hpField == null || enemyScript == null || sr == null)
            return;


        Vector3 localPos = transform.localPosition;
        // A negative lossy scale means an ancestor is mirrored. Flipping the sprite and making the
        // local x positive cancels that mirroring, so the world offset stays negative.
        if (transform.lossyScale.x < 0)
        {
            sr.flipX = true;
            localPos.x = Mathf.Abs(localPos.x);
        }
        else
        {
            sr.flipX = false;
            localPos.x = -Mathf.Abs(localPos.x);
        }
        transform.localPosition = localPos;

        // The unboxing cast only works if MonsterHP is declared as float.
        currentHP = (float)hpField.GetValue(enemyScript);


        if (maxHP > 0)
        {
            // Example: 30 of 120 HP gives 0.25 × 25 = 6.25 units. HP above max or below zero is
            // clamped to the 0–25 range.
            float width = currentHP / maxHP * 25f;
            width = Mathf.Clamp(width, 0f, 25f);
            sr.size = new Vector2(width, sr.size.y);
        }
    }



    void FindHPFields()
    {
        
        // Also includes this object's own components. A later MonsterHP match replaces an earlier
        // one, and the search stops once a field is found and maxHP is positive.
        foreach (Component comp in GetComponentsInParent<Component>())
        {
            if (comp == null || comp is Transform || comp == this)
                continue;

            var type = comp.GetType();

           
            FieldInfo currentHPField = type.GetField("MonsterHP",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            if (currentHPField != null)
            {
                enemyScript = comp;
                hpField = currentHPField;
            }

            
            FieldInfo maxHPField = type.GetField("MaxHP",
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            if (maxHPField != null)
            {
                // A MaxHP found here overwrites any maxHP assigned before Start, even when it is
                // 0. With maxHP at 0, Update never resizes the bar.
                object val = maxHPField.GetValue(comp);
                if(val != null)
                    maxHP = (float)val;
            }

            if (hpField != null && maxHP > 0)
                break;
        }
    }
}
