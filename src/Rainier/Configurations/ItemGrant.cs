/*
 * Serializable pairing of an item identifier string with a count to grant.
 */
using System;

namespace Rainier.Configurations
{
  [Serializable]
  public struct ItemGrant
  {
    public string item;
    public int count;
  }
}
