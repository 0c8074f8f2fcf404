// Stand-in for ProCamera2D's shake extension (Com.LuisPedroFonseca.ProCamera2D): no camera is rendered here, so
// there is nothing to shake.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        private static ProCamera2DShake _instance;

        /// <summary>The one in the scene, else a new GameObject with it.</summary>
        public static ProCamera2DShake Instance =>
            _instance != null ? _instance : _instance = FindObjectOfType<ProCamera2DShake>() ?? new GameObject("ProCamera2DShake").AddComponent<ProCamera2DShake>();

        public void ConstantShake(string presetName)
        {
        }

        public void StopConstantShaking(float duration = 0.3f)
        {
        }
    }
}
