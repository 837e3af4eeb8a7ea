using System;
using System.Collections.Generic;

/// <summary>
/// Provides an interface for any card holder class that may need interaction for server card moves from within it
/// </summary>
public interface IReorderableCardHolder
{
  /// <summary>
  /// Method used to reorder cards in a card holder
  /// </summary>
  Func<bool> ReorderCards(List<CardReorderInfo> reorderedCards);
}
