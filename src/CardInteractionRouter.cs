/*
 * Holds a serialized CardInteractions reference, so a raycast hit on this collider resolves to
 * that interactable's object.
 */
using MatchLogic.Views;
using Newtonsoft.Json.Linq;
using LANNOLIX.Utils;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardInteractionRouter : MonoBehaviour
{
    [SerializeField]
    private CardInteractions cardInteractions;

    public CardInteractions Interactable 
    {
        get { return cardInteractions; }
    }
}
