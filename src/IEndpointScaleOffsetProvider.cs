/*
 * Supplies a scale offset for a card, based on its CardPositioner.
 */
using UnityEngine;

public interface IEndpointScaleOffsetProvider
{
    Vector3 GetCardScaleOffset(CardPositioner positioner);
}
