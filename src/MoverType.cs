/// <summary>
/// Identifies card movement behaviours by explicit integer values: Bypass is -1, and each integer
/// from 0 to 42 is used exactly once. Many player zones have an Oppo-prefixed counterpart.
/// Declaration order does not match numeric order, since PrizeCardBoard is 19 but is listed between
/// BenchSlot (8) and PendingSlot (9). Code relying on the integers must therefore use the assigned
/// values, not the position in the list.
/// </summary>
public enum MoverType
{
  Bypass = -1,
  Default = 0,
  AttachedCardPokemon = 1,
  AttachedCardEnergy = 2,
  AttachedCardTool = 3,
  Deck = 4,
  DiscardPile = 5,
  ActiveSlot = 6,
  HandSlot = 7,
  BenchSlot = 8,
  PrizeCardBoard = 19,
  PendingSlot = 9,
  OppoDeck = 10,
  OppoDiscardPile = 11,
  OppoActiveSlot = 12,
  OppoHandSlot = 13,
  OppoBenchSlot = 14,
  OppoPrizeCardSlot = 15,
  OppoPendingSlot = 16,
  ProcessingCardSlot = 17,
  LostZone = 18,
  StadiumSlot = 20,
  CardDrag = 21,
  StackCardView = 22,
  CardInspection = 23,
  PileSelectionSource = 24,
  SelectionDestination = 25,
  LostZoneDisplayOverlay = 26,
  DiscardDisplayOverlay = 27,
  PrizeCardDisplayOverlay = 28,
  CardAction = 29,
  HandCardInspection = 30,
  GenericGridOverlay = 31,
  Offscreen = 32,
  ReparentHandSlot = 33,
  OppoProcessingSlot = 34,
  RevealCard = 35,
  DetachedFromActive = 36,
  DetachedFromBench = 37,
  DetachedFromPending = 38,
  Shuffle = 39,
  DeckLift = 40,
  Combination = 41,
  TinyBoard = 42
}
