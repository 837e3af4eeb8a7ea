// Namespaces the first commit's files import whose own types lie outside this slice.
namespace LANNOLIX.Utils { }
namespace LANNOLIX.Logging { }
namespace LANNOLIX.Logic { }
namespace LANNOLIX.Extensions { }
namespace _Rainier.Scripts.Managers.Server { }
namespace DebugData { }
namespace Framework { }
