/*
 * Shares attack-clip tick arrays through a static Instance set in Awake, so other components can
 * read them from their Start onward.
 */
using UnityEngine;

public class Animeframs : MonoBehaviour
{
    public int[] ETicks = new int[] { 12 };
    public int[] EeTicks = new int[] { 8 };
    public int[] ATKTicks = new int[] { 4, 6 };
    public int[] ATKthrTicks = new int[] { 6, 8 };
    public static Animeframs Instance { get; set; }

    void Start()
    {

    }
    void Update()
    {

    }

    private void Awake()
    {
        Instance = this;
    }
}
