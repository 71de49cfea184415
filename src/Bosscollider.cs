using UnityEngine;

public class Bosscollider : MonoBehaviour
{
    public static Bosscollider Instance { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void Awake()
    {
        Instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void Collidertrue()
    {
        // Solid: the boss blocks other colliders physically.
        GetComponent<Collider2D>().isTrigger = false;
    }
    public void Colliderfalse()
    {
        // As a trigger, bodies pass through but trigger callbacks still fire.
        GetComponent<Collider2D>().isTrigger = true;
    }
}
