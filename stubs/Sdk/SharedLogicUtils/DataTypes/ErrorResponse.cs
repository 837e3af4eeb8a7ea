// Stands in for the maker's shared logic library: an error answer from a service.
namespace SharedLogicUtils.DataTypes
{
    public class ErrorResponse
    {
        public int errorCode;
        public string message;
        public override string ToString() => $"{errorCode}: {message}";
    }
}
