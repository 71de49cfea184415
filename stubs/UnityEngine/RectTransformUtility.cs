// Stand-in for UnityEngine's RectTransformUtility (UI module): screen point to a rect's local point on an overlay canvas.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // Overlay canvas: world space is screen pixels, so the point is taken into the rect's local space.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
