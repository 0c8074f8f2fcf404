// Stands in for the Unity engine: UnityEngine.MonoBehaviour (coroutines; messages are sent by Engine).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine) { routine._finished = true; }
    }
}
