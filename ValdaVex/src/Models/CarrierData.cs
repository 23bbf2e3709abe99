/*
 * Plain data types for carrier and top-up product details, with no logic of their own.
 */
using System.Collections.Generic;

namespace ValdaVex.Models
{
    /// <summary>
    /// Inherits CarrierId, CarrierName, ProductType and CarrierUrl, so one instance describes a
    /// carrier and also lists further carriers and products.
    /// </summary>
    public class CarrierData : CarrierInfo
    {
        public string BuyerCurrency { get; set; }
        public char CalcBy { get; set; }
        public string CountryCode { get; set; }
        public string CurrencyCode { get; set; }
        public List<TopupProduct> Products { get; set; }
        public List<CarrierInfo> Carriers { get; set; }
        public string beneficiary_id { get; set; }
    }

    public class CarrierInfo
    {
        public string CarrierId { get; set; }
        public string CarrierName { get; set; }
        public int ProductType { get; set; }
        public string CarrierUrl { get; set; }
    }
}
