// Stand-in for UnityEngine.Camera, Collider and Physics. Camera.main is the first active camera tagged MainCamera (else the first
// active camera); screen/world conversions take 1 unit = 1 pixel about the camera's position, looking down +z.
// Physics.Raycast hits only what the host sets in Physics.NextHit (for one query).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var o in Engine.FindAll(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }
        public Matrix4x4 worldToCameraMatrix
        {
            get { var m = Matrix4x4.identity; var p = transform.position; m.m03 = -p.x; m.m13 = -p.y; m.m22 = -1; m.m23 = p.z; return m; }
        }
        public Matrix4x4 projectionMatrix
        {
            get { var m = Matrix4x4.identity; m.m00 = 2f / Screen.width; m.m11 = 2f / Screen.height; m.m22 = -0.002f; m.m23 = -1; return m; }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) { var d = p - transform.position; return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, d.z); }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public static class Physics
    {
        /// <summary>Set by the host: the next Raycast reports this collider as hit (then it is cleared).</summary>
        public static Collider NextHit;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            var c = NextHit;
            NextHit = null;
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            hitInfo.collider = c;
            hitInfo.point = c.transform.position;
            hitInfo.distance = (hitInfo.point - ray.origin).magnitude;
            return true;
        }
    }
}
