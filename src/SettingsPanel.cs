/*
 * Keeps one SettingsPanel alive across scene loads. The first instance is stored in Instance, and
 * any later copy destroys its own GameObject.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour
{
    public static SettingsPanel Instance;

    void Start()
    {

    }


    void Update()
    {

    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

}
