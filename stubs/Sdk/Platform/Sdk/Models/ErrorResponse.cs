// Stand-in for the game's server SDK (platform error model).
namespace Platform.Sdk.Models
{
    public class ErrorResponse
    {
    }
}
