// Stand-in for the game's server SDK (platform client callbacks).
namespace Platform.Sdk
{
    public delegate void ResponseHandler<T>(Client sdk, T response);
}
