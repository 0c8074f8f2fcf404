// Stand-in for ProCamera2D's shake extension (Com.LuisPedroFonseca.ProCamera2D): it records the constant shake
// asked for (no rendering).
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        private static ProCamera2DShake _instance;

        /// <summary>The one in the scene, else a new GameObject with it.</summary>
        public static ProCamera2DShake Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ProCamera2DShake>();
                }
                if (_instance == null)
                {
                    _instance = new GameObject("ProCamera2DShake").AddComponent<ProCamera2DShake>();
                }
                return _instance;
            }
        }

        /// <summary>The preset of the running constant shake, null when none.</summary>
        public string ConstantShakePreset { get; private set; }

        public void ConstantShake(string presetName)
        {
            ConstantShakePreset = presetName;
        }

        public void StopConstantShaking(float duration = 0.3f)
        {
            ConstantShakePreset = null;
        }
    }
}
