/*
 * Editor-creatable asset type with no fields; its Start and Update are empty.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Enemydata", menuName = "ScriptableObjects/SpawnManagerScriptableObject", order = 1)]
public class Enemydata : ScriptableObject
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
