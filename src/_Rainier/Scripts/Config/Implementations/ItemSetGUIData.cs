/*
 * Serializable set of flags choosing which item set details a GUI shows.
 */
using System;
using UnityEngine;

namespace _Rainier.Scripts.Config.Implementations
{
    [Serializable]
    public struct ItemSetGUIData
    {
        public bool showItems;
        public bool showCosts;
        public bool showDates;
    }
}
