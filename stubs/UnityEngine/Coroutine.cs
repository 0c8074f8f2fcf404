// Stands in for the Unity engine: YieldInstruction, WaitForSeconds, CustomYieldInstruction and Coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _resumeTime;
        internal bool _finished;
        internal int _lastStepFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
            _stack.Push(routine);
        }

        /// <summary>
        /// Any yielded value other than these three counts as ready here, whereas Unity holds, for
        /// example, an AsyncOperation until it is done.
        /// </summary>
        internal bool Ready => _wait switch
        {
            WaitForSeconds _ => Time.time + 1e-5f >= _resumeTime,
            Coroutine c => c._finished,
            CustomYieldInstruction y => !y.keepWaiting,
            _ => true,
        };

        internal bool WaitsFor(Coroutine other) => ReferenceEquals(_wait, other);

        // Runs to the next yield; an exception ends the coroutine (logged, as in Unity).
        internal void Step()
        {
            _lastStepFrame = Engine._frame;
            _wait = null;
            try
            {
                while (!_finished)
                {
                    if (_stack.Count == 0) { _finished = true; return; }
                    IEnumerator top = _stack.Peek();
                    if (!top.MoveNext()) { _stack.Pop(); continue; }
                    object current = top.Current;
                    if (current is IEnumerator nested) { _stack.Push(nested); continue; }
                    _wait = current;
                    if (current is WaitForSeconds w) _resumeTime = Time.time + w._seconds;
                    return;
                }
            }
            catch (System.Exception e)
            {
                _finished = true;
                Debug.LogError(e.ToString());
            }
        }
    }
}
