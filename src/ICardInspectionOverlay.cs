/*
 * Opens an inspection overlay for a card, optionally at a slot, and queries or closes it.
 */
using UnityEngine;

public interface ICardInspectionOverlay
{
  bool IsOpen();
  bool IsShowingCard(Card3D card);
  void Show(Card3D card);
  void Show(Card3D card, Transform slot);
  void Close();
}
