// Stands in for the maker's shared logic library: one signed consent contract.
namespace SharedLogicUtils.DataTypes.Consent
{
    public class ConsentData
    {
        public string contractId;
        public bool signed;
        public string signDate;
    }
}
