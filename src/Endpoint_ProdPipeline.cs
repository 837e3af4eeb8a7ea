/*
 * Posts one telemetry event per HTTP request as JSON. SendEvent turns the event name into a
 * lowercase hyphenated URL segment and wraps the data with a new UUID and the current UTC time in
 * Unix milliseconds, snake-casing every data key on the way. It then posts an envelope holding
 * environment, game bucket, version and a one-element events array to "events/<segment>" on the
 * shared HttpClientHelper client. The response body is never read.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using LANNOLIX.Telemetry;

public class Endpoint_ProdPipeline : IEndpoint
{
    string environmentToSendTo;
    string gameBucket;

    // Version tracking for telemetry events
    Dictionary<string, string> eventVersions;
    private TelemetryManager.Logger debugLogger;

    public Endpoint_ProdPipeline(string environment, string gamebucket)
    {
        environmentToSendTo = environment;
        gameBucket = gamebucket;
        // Nothing in this class adds entries, so GetEventVersion falls back to "01" for every
        // event.
        eventVersions = new Dictionary<string, string>();
    }

    public async Task SendEvent(string eventName, IDictionary<string, object> data)
    {
        string eventNameInUrlStyle = ConvertEventNameToUrlStyle(eventName);

        var eventObject = new TelemetryEventSerializationWrapper(eventName, data, Guid.NewGuid(), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ConvertPropertyNameToSnakeCase);

        string eventVersion = GetEventVersion(eventName);

        var payload = JsonConvert.SerializeObject(new
        {
            environment = environmentToSendTo,
            game_bucket = string.IsNullOrEmpty(gameBucket) ? "unset" : gameBucket,
            version = eventVersion,
            events = new[] { eventObject }
        });

        // Documentation of our prod_pipeline did not specify which content type is acceptable,
        // but it seems that if you get it wrong it will return with a 500 error
        HttpContent jsonData = new StringContent(payload, Encoding.UTF8, "application/json");

        // The path is relative, so it resolves against the shared client's base address. The
        // status code is never checked: PostAsync only faults the returned Task on transport
        // failures, not on error responses.
        using (HttpResponseMessage response = await HttpClientHelper.client.PostAsync("events/" + eventNameInUrlStyle, jsonData))
        {
            response.Dispose();
        }
    }

    #region Utilities
    private string GetEventVersion(string eventName)
    {
        string returnValue;
        if (eventVersions.TryGetValue(eventName, out returnValue))
        {
            return returnValue;
        }
        else
        {
            return "01";
        }
    }

    /// <summary>
    /// An all-lowercase name (empty included) is returned as is, underscores and all. Otherwise a
    /// hyphen goes before each later character that changes when lowercased, then underscores
    /// become hyphens and one pass collapses doubled hyphens: "MatchEnd_Event" builds
    /// "match-end_-event", then "match-end--event", then "match-end-event".
    /// </summary>
    private static string ConvertEventNameToUrlStyle(string eventName)
    {
        string eventNameInLowerCase = eventName.ToLower();
        if (eventNameInLowerCase == eventName)
        {
            return eventName;
        }

        StringBuilder eventNameInUrlStyle = new StringBuilder();

        eventNameInUrlStyle.Append(eventNameInLowerCase[0]);
        for (int i = 1; i < eventName.Length; ++i)
        {
            if (eventNameInLowerCase[i] != eventName[i])
            {
                eventNameInUrlStyle.Append('-');
            }
            eventNameInUrlStyle.Append(eventNameInLowerCase[i]);
        }

        eventNameInUrlStyle.Replace("_", "-");
        eventNameInUrlStyle.Replace("--", "-");

        return eventNameInUrlStyle.ToString();
    }

    /// <summary>
    /// Same scheme as the URL conversion, but with underscores. "PlayerName" becomes "player_name",
    /// and "Player_Name" builds "player__name", which the replace collapses to "player_name". Names
    /// already in lowercase are returned unchanged, which also keeps an empty name away from the
    /// [0] index.
    /// </summary>
    private static string ConvertPropertyNameToSnakeCase(string propertyName)
    {
        string propertyNameInLowerCase = propertyName.ToLower();
        if (propertyNameInLowerCase == propertyName)
        {
            return propertyName;
        }

        StringBuilder propertyNameInSnakeCase = new StringBuilder();

        propertyNameInSnakeCase.Append(propertyNameInLowerCase[0]);
        for (int i = 1; i < propertyName.Length; ++i)
        {
            if (propertyNameInLowerCase[i] != propertyName[i])
            {
                propertyNameInSnakeCase.Append('_');
            }
            propertyNameInSnakeCase.Append(propertyNameInLowerCase[i]);
        }

        propertyNameInSnakeCase.Replace("__", "_");

        return propertyNameInSnakeCase.ToString();
    }
    #endregion
}
