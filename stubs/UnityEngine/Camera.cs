// Stand-in for UnityEngine's Camera (Unity can't run here): plain perspective math over Screen.width/height from the camera's transform; renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;     // vertical, degrees
        public float nearClipPlane = 0.3f;

        // The first enabled Camera on an active object tagged MainCamera, or null.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.AllObjects())
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
                    foreach (Camera c in go.GetComponents<Camera>())
                        if (c.enabled) return c;
                }
                return null;
            }
        }

        float Aspect => (float)Screen.width / Screen.height;
        float TanHalfFov => System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // Screen pixels (origin bottom left) in x, y; z = distance in front of the camera along its forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = v.z * TanHalfFov, w = h * Aspect;
            float vx = 0.5f + 0.5f * v.x / w, vy = 0.5f + 0.5f * v.y / h;
            return new Vector3(vx * Screen.width, vy * Screen.height, v.z);
        }

        // position.z = distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = position.z * TanHalfFov, w = h * Aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        // From the near plane through the viewport point ((0,0) bottom left, (1,1) top right).
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((position.x * 2f - 1f) * TanHalfFov * Aspect, (position.y * 2f - 1f) * TanHalfFov, 1f);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }
}
