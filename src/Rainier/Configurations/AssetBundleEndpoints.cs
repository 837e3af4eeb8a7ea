/*
 * Serializable wrapper holding an array of AssetBundleEndpoint entries.
 */
using System;

namespace Rainier.Configurations
{
  [Serializable]
  public struct AssetBundleEndpoints
  {
    public AssetBundleEndpoint[] endpoints;
  }
}
