/*
 * Supplies a rotation offset for a card, based on its CardPositioner.
 */
using UnityEngine;

public interface IEndpointRotationOffsetProvider
{
    Quaternion GetCardRotationOffset(CardPositioner positioner);
}
