/*
 * Prepares removal of indexed entries, returning a Func<bool> to poll, then validates the result
 * with issue notes.
 */
using System;
using System.Collections.Generic;

public interface IRequiresRemovalPreparation
{
    Func<bool> PrepareForRemoval(List<KeyValuePair<int, string>> removalIndexes);
    bool ValidateCompletedRemoval(out string issueNotes);
}
