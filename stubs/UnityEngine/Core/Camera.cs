// Stand-in for UnityEngine.Camera: an orthographic view in plain geometry, so screen points and world points map both ways.
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera: it looks along its transform's forward axis and shows orthographicSize world units
    /// above and below the centre of the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>Half the height of the view, in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled camera on an active scene object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>The ray from the camera plane through the screen point, along the camera's forward axis.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / (Screen.height * 0.5f);
            Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * unitsPerPixel, (position.y - Screen.height * 0.5f) * unitsPerPixel, 0f);
            Quaternion rotation = transform.rotation;
            return new Ray(transform.position + rotation * local, rotation * Vector3.forward);
        }

        /// <summary>The screen point (pixels, z = distance in front of the camera) where the world point is seen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float pixelsPerUnit = Screen.height * 0.5f / orthographicSize;
            return new Vector3(local.x * pixelsPerUnit + Screen.width * 0.5f, local.y * pixelsPerUnit + Screen.height * 0.5f, local.z);
        }
    }
}
