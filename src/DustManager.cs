using System.Collections;
using System.Collections.Generic;
using LANNOLIX.Dust;

/// <summary>
/// Dust limits per card from the server's dust tables; the controller dusts the owned surplus at init.
/// </summary>
public class DustManager : ManagerSingleton<DustManager>
{
    private IDustController _dustController;

    public override List<System.Type> Dependencies => new List<System.Type> { typeof(ConfigManager), typeof(DebugManager), typeof(PlayerInventoryManager) };

    protected override IEnumerator Initialize()
    {
        _dustController = DustControllerFactory.Create(this);
        if (DebugManager.instance)
        {
            DebugManager.instance.AddManagerModeDebugDropdown(this);
        }
        yield return _dustController.Initialize();
    }

    public int GetMaxCountForCard(string cardID)
    {
        return _dustController.GetMaxCountForCard(cardID);
    }
}
