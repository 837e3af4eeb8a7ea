/*
 * Owns a lazily built TelemetryManager and drives its queue from Update each frame. The endpoint
 * is chosen from game settings. With a usable URL, that URL becomes the shared HTTP base address,
 * and environment and bucket go to Endpoint_ProdPipeline.
 */
using UnityEngine;

namespace LANNOLIX.Telemetry
{
    public class TelemetryComponent : MonoBehaviour
    {
        /// <summary>
        /// Game settings that point the collector; with no address set, events go to Endpoint_Void.
        /// </summary>
        public const string URL_SETTING = "telemetry_url";
        public const string ENVIRONMENT_SETTING = "telemetry_environment";
        public const string GAME_BUCKET_SETTING = "telemetry_game_bucket";

        private TelemetryManager _manager;

        /// <summary>
        /// Built on first use, once GameSettingsEndpoint has loaded the settings.
        /// </summary>
        public TelemetryManager manager
        {
            get
            {
                // The endpoint is chosen only once. Reading manager before the settings have
                // loaded therefore fixes it to Endpoint_Void for this component's lifetime.
                if (_manager == null)
                {
                    _manager = new TelemetryManager(CreateEndpoint());
                }
                return _manager;
            }
        }

        private static IEndpoint CreateEndpoint()
        {
            var settings = ManagerSingleton<GameSettingsEndpoint>.instance;
            string url, environment, gameBucket;
            if (!settings || !settings.TryGetSetting(URL_SETTING, out url) || string.IsNullOrEmpty(url))
            {
                return new Endpoint_Void();
            }
            // A missing environment or bucket setting leaves that value null, because TryGetValue
            // sets its out argument to default.
            settings.TryGetSetting(ENVIRONMENT_SETTING, out environment);
            settings.TryGetSetting(GAME_BUCKET_SETTING, out gameBucket);
            HttpClientHelper.SetBaseAddress(url);
            return new Endpoint_ProdPipeline(environment, gameBucket);
        }

        private void Update()
        {
            // Until manager is first read, _manager is null and nothing is updated.
            _manager?.Update();
        }
    }
}
