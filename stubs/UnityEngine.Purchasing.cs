// Stand-in for Unity IAP's Product: the store item that a purchase hands over, with its id, price
// and currency. No store is reached here; the caller fills these in.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode;
    }
}
