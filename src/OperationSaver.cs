using System.Collections.Generic;

// Keeps the match operations played so far so a board state can be saved some moves back.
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
