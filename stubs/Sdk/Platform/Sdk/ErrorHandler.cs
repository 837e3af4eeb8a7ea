// Stand-in for the game's server SDK (platform client callbacks).
namespace Platform.Sdk
{
    public delegate void ErrorHandler(Client sdk, System.Net.Http.HttpResponseMessage response, Models.ErrorResponse errorResponse);
}
