/*
 * Wraps an async profile request so a coroutine can run it. The caller yields DoRequest, then
 * reads GetResult to learn how that attempt ended, including when it was blocked.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

public static class ProfileServiceManager
{
    /// <summary>
    /// Runs a profile request at most once per gate period and never twice at the same time.
    /// </summary>
    public class TimeGatedRequest
    {
        public enum ResultCode
        {
            REQUEST_SUCCESS,
            REQUEST_FAILED,
            REQUEST_BLOCKED_TIME_GATE,
            REQUEST_BLOCKED_ALREADY_REQUESTING,
        }

        private readonly Func<Task<bool>> _request;
        private readonly float _gateSeconds;
        /// <summary>
        /// Negative infinity lets the first call pass the gate whatever Time.time is.
        /// </summary>
        private float _lastRequestTime = float.NegativeInfinity;
        private bool _requesting;
        /// <summary>
        /// Before any call this holds REQUEST_SUCCESS, the enum's default value.
        /// </summary>
        private ResultCode _result;

        public TimeGatedRequest(Func<Task<bool>> request, float gateSeconds)
        {
            _request = request;
            _gateSeconds = gateSeconds;
        }

        public IEnumerator DoRequest()
        {
            if (_requesting)
            {
                _result = ResultCode.REQUEST_BLOCKED_ALREADY_REQUESTING;
                yield break;
            }
            // E.g. with a 30 second gate and the last request at 100: a call at 120 is blocked (20
            // < 30), while a call at 130 runs.
            if (Time.time - _lastRequestTime < _gateSeconds)
            {
                _result = ResultCode.REQUEST_BLOCKED_TIME_GATE;
                yield break;
            }

            _requesting = true;
            // The time is stamped when the request starts, so a failed request also blocks retries
            // until the gate expires.
            _lastRequestTime = Time.time;
            Task<bool> task = _request();
            yield return task.AsIEnumerator();
            _requesting = false;
            // A faulted or cancelled task, or a false result, counts as REQUEST_FAILED.
            _result = task.Status == TaskStatus.RanToCompletion && task.Result ? ResultCode.REQUEST_SUCCESS : ResultCode.REQUEST_FAILED;
        }

        public ResultCode GetResult()
        {
            return _result;
        }
    }
}
