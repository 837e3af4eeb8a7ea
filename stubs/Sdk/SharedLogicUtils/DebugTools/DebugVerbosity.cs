// Stands in for the maker's shared logic library: how much debug output shared tools give.
namespace SharedLogicUtils.DebugTools
{
    public enum DebugVerbosity { Off }
}
