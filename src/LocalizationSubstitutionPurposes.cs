/// <summary>
/// Purposes for which localization substitutions are looked up
/// </summary>
public class LocalizationSubstitutionPurposes
{
    /// <summary>
    /// These strings identify substitution lookups, so changing one changes which entries match.
    /// </summary>
    public const string ASSET_MANIFEST = "asset_manifest";
    public const string CARDS = "cards";
    public const string WEB_ENDPOINT = "web_endpoint";
    public const string FONTS = "fonts";
    public const string VUNION = "vunion";
    public const string VSTAR = "vstar";
}
