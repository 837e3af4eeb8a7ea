// Placeholder until the engine stand-in is written.
namespace UnityEngine { public class Object { } }
