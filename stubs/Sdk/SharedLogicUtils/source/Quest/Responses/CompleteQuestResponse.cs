// Stands in for the maker's shared logic library: the answer to completing a quest.
namespace SharedLogicUtils.source.Quest.Responses
{
    public class CompleteQuestResponse
    {
        public enum Status { Success, CompleteQuestResponseErrorNotComplete, CompleteQuestResponseErrorNotFound, CompleteQuestResponseErrorFailed }

        public Status status;
        public string message;

        public void CopyFrom(CompleteQuestResponse other)
        {
            status = other.status;
            message = other.message;
        }
    }
}
