// Stand-in for the Unity engine (UnityEngine): a perspective camera on its transform, projecting
// between world and screen (Screen.width x Screen.height pixels, vertical field of view).
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(49f / 255f, 77f / 255f, 121f / 255f, 5f / 255f);
        public int cullingMask { get; set; } = -1;

        /// <summary>The old name of fieldOfView.</summary>
        public float fov
        {
            get { return fieldOfView; }
            set { fieldOfView = value; }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Host.LiveComponents)
                {
                    Camera cam = c as Camera;
                    if (cam != null && cam.m_enabled && cam.gameObject.activeSelf && cam.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        /// <summary>Camera space to world, camera space looking down -z (as Unity's, OpenGL style); scale ignored.</summary>
        public Matrix4x4 cameraToWorldMatrix
        {
            get
            {
                Transform t = transform;
                Vector3 r = t.right, u = t.up, b = -t.forward, p = t.position;
                Matrix4x4 m = Matrix4x4.identity;
                m.m00 = r.x; m.m10 = r.y; m.m20 = r.z;
                m.m01 = u.x; m.m11 = u.y; m.m21 = u.z;
                m.m02 = b.x; m.m12 = b.y; m.m22 = b.z;
                m.m03 = p.x; m.m13 = p.y; m.m23 = p.z;
                return m;
            }
        }

        /// <summary>Pixels from the bottom-left corner; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            float z = local.z == 0f ? 1e-6f : local.z;
            float halfHeight = z * TanHalfFov, halfWidth = halfHeight * aspect;
            return new Vector3((local.x / halfWidth * 0.5f + 0.5f) * Screen.width,
                               (local.y / halfHeight * 0.5f + 0.5f) * Screen.height, local.z);
        }

        /// <summary>The world point at position.z in front of the camera under the pixel (x, y).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * TanHalfFov, halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth,
                                        (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.TransformDirection(local);
        }

        /// <summary>A ray from the near plane through the pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }

        float TanHalfFov { get { return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
    }
}
