using UnityEngine;

/// <summary>
/// Provides an implementing class with the ability to transform a card ENTERING it
/// both in terms of the position it settles to once fully entered, as well as 
/// the position it begins on prior to entering.
/// </summary>
public interface IEndpointPositionOffsetProvider
{
    /// <summary>
    /// The offset applies both to where the card comes to rest and to where it starts before
    /// entering.
    /// </summary>
    Vector3 GetCardPositionOffset(CardPositioner positioner);
}
