// Stand-in for the ProCamera2D camera asset (Com.LuisPedroFonseca.ProCamera2D), on the camera object: it follows
// its target (FollowTarget, the follow point) with the follow smoothness, snaps and zooms the Camera as asked.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType
    {
        EaseInOut
    }

    public class ProCamera2D : MonoBehaviour
    {
        /// <summary>Seconds the camera takes to catch up with its target (0 = at once).</summary>
        public float HorizontalFollowSmoothness;
        public float VerticalFollowSmoothness;

        /// <summary>The transform the camera follows (x, y).</summary>
        public Transform FollowTarget;

        private float _zoomFrom;
        private float _zoomTo;
        private float _zoomDuration;
        private float _zoomTimer = -1;

        /// <summary>The visible world size: height = 2 * orthographicSize, width from the screen aspect.</summary>
        public Vector2 ScreenSizeInWorldCoordinates
        {
            get
            {
                float height = 2 * GetComponent<Camera>().orthographicSize;
                return new Vector2(height * Screen.width / Screen.height, height);
            }
        }

        public void MoveCameraInstantlyToPosition(Vector2 cameraPos)
        {
            transform.position = new Vector3(cameraPos.x, cameraPos.y, transform.position.z);
        }

        /// <summary>Changes the orthographic size by zoomAmount over duration seconds.</summary>
        public void Zoom(float zoomAmount, float duration = 0, EaseType ease = EaseType.EaseInOut)
        {
            Camera camera = GetComponent<Camera>();
            _zoomFrom = camera.orthographicSize;
            _zoomTo = _zoomFrom + zoomAmount;
            _zoomDuration = duration;
            _zoomTimer = 0;
            if (duration <= 0)
            {
                camera.orthographicSize = _zoomTo;
                _zoomTimer = -1;
            }
        }

        private void Update()
        {
            if (FollowTarget != null)
            {
                Vector3 position = transform.position;
                Vector3 target = FollowTarget.position;
                position.x = Follow(position.x, target.x, HorizontalFollowSmoothness);
                position.y = Follow(position.y, target.y, VerticalFollowSmoothness);
                transform.position = position;
            }

            if (_zoomTimer >= 0)
            {
                _zoomTimer += Time.deltaTime;
                float t = Mathf.Clamp01(_zoomTimer / _zoomDuration);
                GetComponent<Camera>().orthographicSize = _zoomFrom + (_zoomTo - _zoomFrom) * t * t * (3 - 2 * t);
                if (t >= 1)
                {
                    _zoomTimer = -1;
                }
            }
        }

        private static float Follow(float current, float target, float smoothness)
        {
            if (smoothness <= 0)
            {
                return target;
            }
            return current + (target - current) * Mathf.Clamp01(Time.deltaTime / smoothness);
        }
    }
}
