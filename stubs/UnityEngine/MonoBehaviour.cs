// Stand-in for Unity's MonoBehaviour, coroutines, Invoke timers and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingOn;
        internal float waitUntil;
        internal int lastStepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (waitingOn == null) return Engine.frameCount > lastStepFrame;
            if (waitingOn is WaitForSeconds) return Time.time >= waitUntil;
            if (waitingOn is WWW) return ((WWW)waitingOn).isDone;
            if (waitingOn is AsyncOperation) return ((AsyncOperation)waitingOn).isDone;
            if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
            // WaitForEndOfFrame and WaitForFixedUpdate also reach this line, so in this stub they
            // resume only on a later frame. Unity resumes WaitForEndOfFrame at the end of the
            // current frame and WaitForFixedUpdate after the next physics step.
            return Engine.frameCount > lastStepFrame;
        }

        internal void Step()
        {
            lastStepFrame = Engine.frameCount;
            waitingOn = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); stack.Clear(); break; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine && ((Coroutine)y).done) continue;
                if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                waitingOn = y is YieldInstruction || y is WWW ? y : null;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = Engine.CallMethod(this, methodName, value);
            return r is IEnumerator ? Engine.StartCoroutine(this, (IEnumerator)r, methodName) : null;
        }


        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Engine.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
    }
}
