/*
 * Card list built from a set, a locale and an inclusive number range; InitializeList has nothing
 * to load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LANNOLIX.Tests.Perf
{
  [CreateAssetMenu(fileName = "CardListSetAndRange", menuName = "SES/Perf Test/Card Lists/Set and Range", order = 0)]
  public class CardListSetAndRange : CardListBase
  {
    [SerializeField]
    string _set;

    [SerializeField]
    string _locale;

    [SerializeField]
    int _firstCard = 1;

    [SerializeField]
    int _lastCard = 120;

    public override IEnumerator InitializeList()
    {
      yield break;
    }

    public override List<string> ListOfCards()
    {
      var output = new List<string>();
      for (int i = _firstCard; i <= _lastCard; i++)
      {
        // Numbers are padded to three digits: set "S", locale "L" and range 1 to 2 give "S_L_001"
        // and "S_L_002". A first card above the last yields an empty list.
        output.Add(_set + "_" + _locale + "_" + i.ToString("D3"));
      }

      return output;
    }
  }
}
