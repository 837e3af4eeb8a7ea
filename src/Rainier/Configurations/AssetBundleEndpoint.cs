/*
 * Serializable record that pairs a platform, environment and locale with an asset bundle endpoint
 * string.
 */
using System;

namespace Rainier.Configurations
{
  [Serializable]
  public struct AssetBundleEndpoint
  {
    public string platform;
    public string environment;
    public string locale;
    public string endpoint;
  }
}
