// Stand-in for the Unity engine's Camera: no drawing, only its projection between screen, viewport
// and world, from the transform's position and rotation (looking along its forward, +z unrotated).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);
        /// <summary>
        /// Read-only here and always derived from the pixel size, unlike Unity, whose aspect can
        /// also be set to override that ratio.
        /// </summary>
        public float aspect => pixelWidth / (float)pixelHeight;

        // Half the view's height at distance z from the camera.
        float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z);
            return new Vector3((l.x / (h * aspect) + 1) / 2, (l.y / h + 1) / 2, l.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3((s.x - rect.x * Screen.width) / pixelWidth, (s.y - rect.y * Screen.height) / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Ray ScreenPointToRay(Vector3 s)
        {
            var near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
    }
}
