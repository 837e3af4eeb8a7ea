/*
 * Serializable wrapper holding an array of ItemGrant entries as one package.
 */
using System;

namespace Rainier.Configurations
{
  [Serializable]
  public struct ItemGrantPackage
  {
    public ItemGrant[] items;
  }
}
