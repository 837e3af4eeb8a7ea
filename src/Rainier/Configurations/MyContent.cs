/*
 * Serializable struct holding a single string field, myData.
 */
using System;

namespace Rainier.Configurations
{
  [Serializable]
  public struct MyContent
  {
    public string myData;
  }
}
