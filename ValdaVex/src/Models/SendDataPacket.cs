/*
 * Gathers the choices for one transfer: the amounts, fees and total due, the receiver's country,
 * method and currency, the payer, station, bank and city, and the reason.
 */
namespace ValdaVex.Models
{
    public class SendDataPacket
    {
        public string SendAmount { get; set; }
        public string RecAmount { get; set; }
        public string RecCurrency { get; set; }
        public string RecCountry { get; set; }
        public string RecMethod { get; set; }
        public string PayerId { get; set; }
        public string ExchangeRate { get; set; }
        /// <summary>
        /// IsValidate together with ValidationURL says whether, and against which address, the
        /// entry is checked.
        /// </summary>
        public bool IsValidate { get; set; }
        public string ValidationURL { get; set; }
        public string StationId { get; set; }
        public string TransferFee { get; set; }
        public string GatewayFee { get; set; }
        public string TotalDue { get; set; }
        public string BeneId { get; set; }
        public string ConsumerNo { get; set; }
        public string BankId { get; set; }
        /// <summary>
        /// A single-character mode, like the one in RateData and RateRequest.
        /// </summary>
        public char CalculationMode { get; set; }
        /// <summary>
        /// These fields, through the wallet id, record any promotion, coupon or wallet credit used.
        /// </summary>
        public string PromotionID { get; set; }
        public string CouponCode { get; set; }
        public string WallletAmount { get; set; }
        public string WallletId { get; set; }
        public string PartnerRefrenceCode { get; set; }
        public string StationAddress { get; set; }
        public string MessageToShare { get; set; }
        public string CityId { get; set; }
        public string PayinMethodId { get; set; }
        public string Reason { get; set; }
        public string UtilitiyId { get; set; }
        public string ConsumerNick { get; set; }
        public string CarrierName { get; set; }
        public bool ReqSOI { get; set; }
        public string RecCountryCode { get; set; }
    }
}
