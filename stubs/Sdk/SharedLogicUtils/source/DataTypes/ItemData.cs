// Stands in for the maker's shared logic library: one item granted by an item set.
namespace SharedLogicUtils.source.DataTypes
{
    public class ItemData
    {
        public enum ItemType { Card, CardPlayMat, CardSleeves, BasicResourceMat, DeckBox, Coin, Avatar }

        public ItemType itemType;
    }
}
