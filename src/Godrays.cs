using UnityEngine;

public class Godrays : MonoBehaviour
{
    string speedProp = "_Speed";
    string minLightName = "_Minlight";
    Material mat;
    Vector2 minLightValue;

    // Start is called before the first frame update
    void Start()
    {
        // .material gives this renderer its own copy, so the random values below affect only this
        // ray.
        mat = GetComponent<Renderer>().material;

        // 设置最小光强
        float minLight = Random.Range(0.1f, 0.4f);
        // Only x is randomized, between 0.1 and 0.4; y stays 1.
        mat.SetVector(minLightName, new Vector4(minLight, 1f, 0, 0));

        // 设置速度属性
        float speed = Random.Range(0.5f, 1.0f);
        mat.SetFloat(speedProp, speed);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
