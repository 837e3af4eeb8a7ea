// Stands in for the maker's shared logic library: a player's avatar outfit.
using System.Collections.Generic;

namespace SharedLogicUtils.DataTypes
{
    public class Outfit
    {
        public string outfitId;
        public string outfitName;
        public List<string> items = new List<string>();
    }
}
