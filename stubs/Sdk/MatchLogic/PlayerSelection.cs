// Stands in for the maker's shared match logic library: a selection the server asks a player for.
using System.Collections.Generic;

namespace MatchLogic
{
    public class PlayerSelection
    {
        public string selectionID;
        public List<EntityOption> options = new List<EntityOption>();
        public List<string> selectedIDs = new List<string>();
    }
}
