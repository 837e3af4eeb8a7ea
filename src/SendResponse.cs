/// <summary>
/// Delegate type for a parameterless callback with no return value.
/// </summary>
public delegate void SendResponse();
