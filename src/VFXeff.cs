using UnityEngine;

public class VFXeff : MonoBehaviour
{
    public GameObject effectPrefab; // 特效Prefab
    private void CreateEffect()
    {
        // Spawns one copy at this position, and that copy is destroyed after one second.
        GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
		Destroy(effect,1.0f);
    }
    // Start is called before the first frame update
    void Start()
    {
        CreateEffect();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
