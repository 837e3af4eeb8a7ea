/// <summary>
/// Describes various modes in which a waypoint transform can be modified to build desired positioning and rotation quaternions for
/// card movement.
/// </summary>

public enum WaypointChangeMode
{
    /// <summary>
    /// Does not make any changes to the node - uses the transform in its original canvas space position.
    /// </summary>
    NODE_UNCHANGED,
    /// <summary>
    /// Offsets the child node from the position of the associated mover transform
    /// </summary>
    MOVER_OFFSET,
    /// <summary>
    /// Offsets the child node from the position of the associated mover.anchor transform 
    /// </summary>
    ANCHOR_OFFSET,
    /// <summary>
    /// Given a fixed vector location, makes the child node position that vector - allows for arbitrary dynamic settings in-game
    /// </summary>
    FIXED_OVERRIDE,
    /// <summary>
    /// Copies the position of the associated mover transform and adjusts it by a passed multiplier at runtime
    /// </summary>
    MOVER_OFFSET_MULTIPLIER
}
