using UnityEngine;

public class Playercol : MonoBehaviour
{
    // 在 Inspector 中拖入子物件
    public Transform child;

    // 你想要跟隨的軸 (可根據需求開關)
    public bool followX = true;
    public bool followY = true;
    public bool followZ = false; // 通常 2D 遊戲 Z 軸不跟隨

    /// <summary>
    /// LateUpdate runs after all Update calls, so child.position already holds this frame's
    /// movement. Axes left unticked keep this object's own coordinate. The child is put back where
    /// it was, so moving this object does not drag it along.
    /// </summary>
    void LateUpdate()
    {
        // 使用 LateUpdate 確保子物件的位置已經在當前 Frame 更新完成
        if (child == null) return;

        Vector3 targetPosition = transform.position;

        // 根據勾選狀態更新座標
        if (followX) targetPosition.x = child.position.x;
        if (followY) targetPosition.y = child.position.y;
        if (followZ) targetPosition.z = child.position.z;

        Vector3 childPosition = child.position;
        transform.position = targetPosition;
        child.position = childPosition;
    }
}
