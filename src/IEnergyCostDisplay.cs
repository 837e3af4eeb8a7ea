using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The displayed energy cost comes from game logic, while attachedEnergy holds the rules text;
/// these two can differ.
/// </summary>
public interface IEnergyCostDisplay
{
  /// <summary>
  /// Configure the display of the provided energy costs and any non-basic energy that is attached. 
  /// </summary>
  /// <param name="energyCost">The programmatically determined energy cost that is officially recognized by the game logic.</param>
  /// <param name="attachedEnergy">String representation of what the rules state need to be attached to cover this cost.</param>
  /// <param name="showOverchargePlus">Whether or not to show the overcharge plus</param>
  /// <param name="isOverchargePowered">Whether or not an overcharge is present</param>
  /// <param name="iconColor">The color to which to tint the energy icons</param>
  /// <param name="alwaysFill">Whether to always fill the energy icons (used in UIs)</param>
  void Setup(List<KeyValuePair<EnergyType, int>> energyCost, string attachedEnergy, bool showOverchargePlus, bool isOverchargePowered, Color iconColor, bool alwaysFill = false);
}
