/*
 * Sizes a tiled shader pattern so one texture cell spans targetTextureSize screen pixels at
 * referenceHeight. It writes the result as _CellSize through a property block and puts a
 * MeshRenderer on the given sorting layer. It runs in the editor too, and OnValidate reapplies the
 * size whenever an inspector value changes.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class Yuka_one : MonoBehaviour
{
    public string sortingLayerName = "Background";
    public int sortingOrder = -10;

    public Camera targetCamera;
    public float targetTextureSize = 512f;
    public float referenceHeight = 2160f;

    private Renderer _renderer;
    private MaterialPropertyBlock _propBlock;
    private static readonly int CellSizeProp = Shader.PropertyToID("_CellSize");

    void Start()
    {
        ApplyCellSize();
    }

    void OnValidate()
    {
        ApplyCellSize();
    }

    public void ApplyCellSize()
    {
        // Falls back to Camera.main. If there is still no camera, nothing is applied.
        if (targetCamera == null) targetCamera = Camera.main;
        if (targetCamera == null) return;
        if (_renderer == null) _renderer = GetComponent<Renderer>();
        if (_propBlock == null) _propBlock = new MaterialPropertyBlock();
        // World height divided by reference pixels. An orthographicSize of 5 gives 10/2160 world
        // units per pixel, so 512 pixels ≈ 2.37 units.
        float pixelWorldSize = (targetCamera.orthographicSize * 2f) / referenceHeight;
        float finalWorldSize = targetTextureSize * pixelWorldSize;
        // Reading the existing block first keeps any other values already set on this renderer.
        _renderer.GetPropertyBlock(_propBlock);
        _propBlock.SetFloat(CellSizeProp, finalWorldSize);
        _renderer.SetPropertyBlock(_propBlock);

    }

    void Awake()
    {
        // Sorting is applied only to a MeshRenderer; other renderer types keep their own settings.
        var mr = GetComponent<MeshRenderer>();
        if (mr != null)
        {
            mr.sortingLayerName = sortingLayerName;
            mr.sortingOrder = sortingOrder;
        }
    }
}
