// Stand-in for the game's server SDK: hands out the compendiums (item key to guid maps) the server holds.
using RainierCompendium;

namespace RainierClientSDK.source.Inventory
{
    public class CompendiumLoader
    {
        public bool TryGetCompendium(string name, out Compendium compendium)
        {
            compendium = null;
            if (!ServerState.Current.compendiums.TryGetValue(name, out var pairs)) return false;
            compendium = new Compendium();
            foreach (var pair in pairs) compendium.SetPair(pair.Key, pair.Value);
            return true;
        }
    }
}
