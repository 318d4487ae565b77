using System;
using UnityEngine;

namespace ABM
{
    /// <summary>
    /// The result of work that a coroutine yields on. Background threads may resolve or reject it;
    /// the coroutine sees the outcome on the main thread, when keepWaiting is next polled.
    /// </summary>
    public class Promise<T> : CustomYieldInstruction
    {
        private T _result;
        private volatile Exception _error;
        private volatile bool _settled;

        public T result
        {
            get { return _result; }
        }

        public bool rejected
        {
            get { return _error != null; }
        }

        public override bool keepWaiting
        {
            get { return !_settled; }
        }

        public void Resolve(T value)
        {
            _result = value;
            // The volatile write publishes the result to the thread that reads _settled.
            _settled = true;
        }

        public void Reject(Exception e)
        {
            _error = e ?? new Exception("rejected");
            _settled = true;
        }
    }
}
