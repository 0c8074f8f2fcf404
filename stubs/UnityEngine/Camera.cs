// Stands in for the Unity engine: UnityEngine.Camera (orthographic, axis-aligned; aspect from Screen).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float _orthographicSize = 5;

        /// <summary>The first enabled Camera on an active scene object.</summary>
        public static Camera main
        {
            // Any enabled camera qualifies here; Unity's Camera.main takes only one tagged
            // MainCamera.
            get
            {
                foreach (GameObject go in Engine._scene)
                {
                    if (go._destroyed || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public float orthographicSize
        {
            get => _orthographicSize;
            set => _orthographicSize = value;
        }

        float HalfWidth => _orthographicSize * Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / (2 * HalfWidth) + 0.5f, (position.y - c.y) / (2 * _orthographicSize) + 0.5f, position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2 * HalfWidth, c.y + (position.y - 0.5f) * 2 * _orthographicSize, c.z + position.z);
        }

    }
}
