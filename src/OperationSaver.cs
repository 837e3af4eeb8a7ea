using System.Collections.Generic;

/// <summary>
/// Keeps the match operations played so far so a board state can be saved some moves back.
/// </summary>
public class OperationSaver
{
    public class SavedOperation
    {
        public int operationId;
        public string description;

        public string PrintInfo()
        {
            return $"#{operationId} {description}";
        }
    }

    public readonly List<SavedOperation> savedOperations = new List<SavedOperation>();
}
