/*
 * A top-up product with its type and id, allowed amount range, exchange rate, commission and
 * currency, and flags for tax and decimal amounts.
 */
namespace ValdaVex.Models
{
    public class TopupProduct
    {
        public int ProductType { get; set; }
        public string ProductId { get; set; }
        public double MinAmount { get; set; }
        public double MaxAmount { get; set; }
        public double ExchangeRate { get; set; }
        public bool IsTaxApplied { get; set; }
        public bool IsDecimalAllowed { get; set; }
        public double Commission { get; set; }
        public string CurrencyCode { get; set; }
    }
}
