using MatchLogic;
using System.Collections.Generic;

public interface ISortedSourceCardProvider
{
  /// <summary>
  /// Returns the sorted first available card among a set of EntityOptions - uses the options' validity to evaluate the order.
  /// </summary>
  /// <param name="options">EntityOptions containing the Ids to be evaluated</param>
  string GetFirstCardAmongValidOptions(List<EntityOption> options);
}
