/*
 * Receives the key string of a selected emote.
 */
using UnityEngine;

public interface IEmoteSelectionListener
{
  void EmoteSelected(string emoteKey);
}
