using UnityEngine;

/// <summary>
/// One of the boss's attack flashes: BossF_3's flash, under a singleton of its own.
/// </summary>
public class Bustart_0 : BossF_3
{
    public static new Bustart_0 Instance { get; set; }

    void Awake()
    {
        // The last Awake wins the static Instance; the flash stays hidden until PlayFlash.
        Instance = this;
        GetComponent<Renderer>().enabled = false;
    }
}
