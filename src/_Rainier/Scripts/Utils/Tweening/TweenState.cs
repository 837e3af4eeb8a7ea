namespace _Rainier.Scripts.Utils.Tweening
{
    /// <summary>
    /// Enumerator for tween behaviours.
    /// </summary>
    public enum TweenState
    {
        /// <summary>
        /// For when we don't know what state the tween is in, but should be
        /// paused or stopped.
        /// </summary>
        None,

        /// <summary>
        /// When the tween is started, but has not been updated.
        /// </summary>
        Start,

        /// <summary>
        /// Once the tween has had started an updated.
        /// </summary>
        Playing,

        /// <summary>
        /// A tween can end before it's complete such as during a tween to.
        /// </summary>
        End,

        /// <summary>
        /// Once the tween is completely over.
        /// </summary>
        Complete
    }
}
