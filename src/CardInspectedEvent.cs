using System.Collections.Generic;
using LANNOLIX.Telemetry;
using UnityEngine;

/// <summary>
/// Fires once the inspected card leaves the screen, with how long it was shown.
/// </summary>
public class CardInspectedEvent : TelemetryEvent, IQueuedTelemetryEvent
{
    public enum FromLocation
    {
        AddCardOverlay
    }

    /// <summary>
    /// The newest event per renderer; an older one ends when the renderer shows another card.
    /// </summary>
    private static readonly Dictionary<MeshRenderer, CardInspectedEvent> shownOn = new Dictionary<MeshRenderer, CardInspectedEvent>();

    private readonly MeshRenderer cardRenderer;
    private float timeInspected;

    public override string Name { get { return "card-inspected"; } }

    public CardInspectedEvent(string cardName, string imageAssetBundleName, FromLocation fromLocation, MeshRenderer cardRenderer)
    {
        this.cardRenderer = cardRenderer;
        Data["card_name"] = cardName;
        Data["asset_bundle_name"] = imageAssetBundleName;
        Data["from_location"] = fromLocation.ToString();
        if (cardRenderer)
        {
            shownOn[cardRenderer] = this;
        }
    }

    public bool ShouldIFireNow()
    {
        bool shown = cardRenderer && cardRenderer.enabled && cardRenderer.gameObject.activeInHierarchy && shownOn[cardRenderer] == this;
        if (shown)
        {
            timeInspected += Time.deltaTime;
            return false;
        }
        if (!ReferenceEquals(cardRenderer, null) && shownOn.TryGetValue(cardRenderer, out var current) && current == this)
        {
            shownOn.Remove(cardRenderer);
        }
        Data["time_inspected"] = timeInspected;
        return true;
    }

    public bool ShouldIStayInQueueAfterFiring()
    {
        return false;
    }
}
