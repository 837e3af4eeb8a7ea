/*
 * Lazily creates a persistent host GameObject that runs coroutines for code without a
 * MonoBehaviour of its own. It also creates a second persistent object, so coroutines started
 * there are not stopped along with the first host's. Run starts the routine on the managed host
 * and wraps the handle in a command whose Stop ends only that coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace LANNOLIX.Coroutines
{
    /// <summary>
    /// Runs coroutines for objects that are not MonoBehaviours or must outlive their caller.
    /// </summary>
    public class AnywhereCoroutine : MonoBehaviour
    {
        private static AnywhereCoroutine _instance;

        public static AnywhereCoroutine Instance
        {
            get
            {
                // Unity's bool check also treats a destroyed instance as missing, so a new pair of
                // hosts is built if the old one was destroyed.
                if (!_instance)
                {
                    var go = new GameObject(nameof(AnywhereCoroutine));
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AnywhereCoroutine>();
                    // A separate GameObject is used because StopAllCoroutines on the managed host
                    // does not reach coroutines owned by another object.
                    var unmanagedGo = new GameObject(nameof(AnywhereCoroutine) + ".unmanaged");
                    DontDestroyOnLoad(unmanagedGo);
                    _instance.unmanaged = unmanagedGo.AddComponent<UnmanagedRunner>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Coroutines started here survive StopAllCoroutines on the managed runner.
        /// </summary>
        public MonoBehaviour unmanaged { get; private set; }

        public ICoroutineCommand Run(Func<IEnumerator> routine)
        {
            return new Command(this, StartCoroutine(routine()));
        }

        private class UnmanagedRunner : MonoBehaviour
        {
        }

        private class Command : ICoroutineCommand
        {
            private readonly MonoBehaviour _runner;
            private readonly Coroutine _coroutine;

            public Command(MonoBehaviour runner, Coroutine coroutine)
            {
                _runner = runner;
                _coroutine = coroutine;
            }

            public void Stop()
            {
                // Stop does nothing if the runner has been destroyed or no coroutine handle was
                // returned.
                if (_runner && _coroutine != null)
                    _runner.StopCoroutine(_coroutine);
            }
        }
    }
}
