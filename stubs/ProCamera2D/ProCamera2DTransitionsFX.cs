// Stand-in for ProCamera2D's transitions extension (Com.LuisPedroFonseca.ProCamera2D): no camera is rendered here,
// so the transitions show nothing.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        private static ProCamera2DTransitionsFX _instance;

        /// <summary>The one in the scene, else a new GameObject with it.</summary>
        public static ProCamera2DTransitionsFX Instance =>
            _instance != null ? _instance : _instance = FindObjectOfType<ProCamera2DTransitionsFX>() ?? new GameObject("ProCamera2DTransitionsFX").AddComponent<ProCamera2DTransitionsFX>();

        public Color BackgroundColorEnter = Color.black;

        public void UpdateTransitionsColor()
        {
        }

        public void TransitionEnter()
        {
        }

        public void TransitionExit()
        {
        }
    }
}
