using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Defines shuffling logic for objects of a more generic type
/// </summary>
public interface IShuffleable
{
  /// <summary>
  /// Shuffles the shuffleable object, animating any necessary transitions.
  /// </summary>
  /// <param name="excludedIndices">Indices of cards to exclude from being shuffled - i.e. no displacement is necessary</param>
  /// <param name="shuffleBeforeMovement">Whether to shuffle the elements before moving them (will snap visual order) or after moving</param>
  /// <param name="onShuffleComplete">Callback that is invoked when a shuffle is finished</param>
  IEnumerator Shuffle(List<int> excludedIndices, bool shuffleBeforeMovement, Action onShuffleComplete);

  /// <summary>
  /// Works the same as Shuffle but applies the result at once, with no animation.
  /// </summary>
  void ShuffleImmediate(List<int> excludedIndices, bool shuffleBeforeMovement);
}
