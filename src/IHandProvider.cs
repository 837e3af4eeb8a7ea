/// <summary>
/// Exposes a HandController to code that holds only this interface.
/// </summary>
public interface IHandProvider
{
    HandController Hand { get; } 
}
