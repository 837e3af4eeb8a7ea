/*
 * Abstract asset supplying the list of card ids a performance test uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LANNOLIX.Tests.Perf
{
  public abstract class CardListBase : ScriptableObject
  {
    public int _count = 120;
    public abstract IEnumerator InitializeList();
    public abstract List<string> ListOfCards();
  }
}
