using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RainierClientSDK.source.Config;
using SharedLogicUtils.Config;
using SharedLogicUtils.Config.Controllers;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;

/// <summary>
/// The game's door to the config service: documents by id or by name and version, and the JSON values of their keys.
/// </summary>
public class ConfigManager : ManagerSingleton<ConfigManager>
{
    public enum ConfigDocumentType
    {
        set_manifest,
    }

    private const string DEFAULT_DOCUMENT_VERSION = "0.0";

    private static readonly ConfigLoader _servicesConfigLoader = new ConfigLoader(ConfigService.GetDocumentAsync);

    public ConfigLoader GetServicesConfigLoader()
    {
        return _servicesConfigLoader;
    }

    /// <summary>
    /// A missing document or key calls onError and gives the type's default.
    /// </summary>
    public static Task<T> GetValueAsync<T>(string docId, string key, Action<ErrorResponse> onError)
    {
        return _servicesConfigLoader.GetValueAsync<T>(docId, key, onError);
    }

    /// <summary>
    /// A missing document calls onError and faults the task.
    /// </summary>
    public static async Task<ConfigDocument> GetDocumentAsync(string name, string version, Action<ErrorResponse> onError)
    {
        string docId = ConfigUtils.GetDocumentID(name, version);
        return await _servicesConfigLoader.GetDocumentAsync(docId, onError)
            ?? throw new KeyNotFoundException($"Config document {docId} not found");
    }

    /// <summary>
    /// A missing document or key calls onError and faults the task.
    /// </summary>
    public static async Task<T> GetDataFromConfigAsync<T>(string docId, string key, Action<ErrorResponse> onError)
    {
        ConfigDocument document = await _servicesConfigLoader.GetDocumentAsync(docId, onError);
        if (document?.keys == null || !document.keys.TryGetValue(key, out ConfigKey configKey))
        {
            if (document != null)
                onError?.Invoke(new ErrorResponse { errorCode = 404, message = $"No key '{key}' in config document '{docId}'" });
            throw new KeyNotFoundException($"Config document {docId} has no key {key}");
        }
        return JsonConvert.DeserializeObject<T>(configKey.contentString);
    }

    /// <summary>
    /// The document of a type is named after it ("set_manifest" reads "set-manifest"); an empty version reads 0.0.
    /// </summary>
    public static Task<T> GetDataFromConfigAsync<T>(ConfigDocumentType documentType, string key, string version)
    {
        string name = documentType.ToString().Replace('_', '-');
        string docId = ConfigUtils.GetDocumentID(name, string.IsNullOrEmpty(version) ? DEFAULT_DOCUMENT_VERSION : version);
        return GetDataFromConfigAsync<T>(docId, key, response => { });
    }
}
