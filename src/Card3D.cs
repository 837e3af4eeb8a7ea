/*
 * Card component holding its ICardOwner, which CardInteractions forwards input to.
 */
using UnityEngine;

public class Card3D : MonoBehaviour
{
    public ICardOwner owner { get; set; }
}
