// Stand-in for ProCamera2D's transitions extension (Com.LuisPedroFonseca.ProCamera2D): it records the transition
// colour and the last transition played (no rendering).
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        private static ProCamera2DTransitionsFX _instance;

        /// <summary>The one in the scene, else a new GameObject with it.</summary>
        public static ProCamera2DTransitionsFX Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ProCamera2DTransitionsFX>();
                }
                if (_instance == null)
                {
                    _instance = new GameObject("ProCamera2DTransitionsFX").AddComponent<ProCamera2DTransitionsFX>();
                }
                return _instance;
            }
        }

        public Color BackgroundColorEnter = Color.black;

        /// <summary>The colour the transitions use (BackgroundColorEnter at the last UpdateTransitionsColor).</summary>
        public Color TransitionsColor { get; private set; } = Color.black;

        /// <summary>"Enter" or "Exit": the last transition played.</summary>
        public string LastTransition { get; private set; }

        public void UpdateTransitionsColor()
        {
            TransitionsColor = BackgroundColorEnter;
        }

        public void TransitionEnter()
        {
            LastTransition = "Enter";
        }

        public void TransitionExit()
        {
            LastTransition = "Exit";
        }
    }
}
