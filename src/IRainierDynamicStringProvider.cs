using MatchLogic;
using System;
using System.Collections.Generic;

/// <summary>
/// Provides sources for dynamically generated and updated loc strings that reference the selections 
/// or effects that are active.
/// </summary>
public interface IRainierDynamicStringProvider
{
    /// <summary>
    /// Executes logic to accept modification info and return a resulting string
    /// </summary>
    /// <param name="locId">Existing loc string id</param>
    /// <param name="selectionParams">Params that define logic to inject into current string</param>
    /// <returns>Combined result of modifications into provided locid loc string</returns>
    string UpdateSelectionLocStrings(string locId, List<Tuple<string, string>> selectionParams);
    /// <summary>
    /// isPlayer1 decides which player's point of view the status effect text is written from.
    /// </summary>
    string UpdateStatusEffectLocStrings(string locId, AppliedStatusEffect appliedStatusEffect, bool isPlayer1, List<Tuple<string, string>> effectParams);
}
