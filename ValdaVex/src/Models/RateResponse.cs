/*
 * Quote results. RateResponse gives amounts, fees and total as strings, plus promotion, discount,
 * compliance-rule, top-up, coupon and wallet parts. Promos and Discount repeat the amount fields
 * for an adjusted quote. CompRules carries the compliance status and message, and WalletDetails
 * holds the wallet sums.
 */
namespace ValdaVex.Models
{
    public class Promos
    {
        public string src_amount { get; set; }
        public string dest_amount { get; set; }
        public string exchange_rate { get; set; }
        public string transfer_fee { get; set; }
        public string total_due { get; set; }
        public string payment_gateway_fee { get; set; }
        /// <summary>
        /// Identifies, by id and description, the promotion that produced these figures.
        /// </summary>
        public PromotionDetail promotion_detail { get; set; }
    }

    public class PromotionDetail
    {
        public string promotion_id { get; set; }
        public string promotion_description { get; set; }
    }

    public class TopupRate
    {
        public string src_amount { get; set; }
    }

    public class RateResponse
    {
        public string src_amount { get; set; }
        public string dest_amount { get; set; }
        public string exchange_rate { get; set; }
        public string transfer_fee { get; set; }
        public string payment_gateway_fee { get; set; }
        public string total_due { get; set; }

        /// <summary>
        /// Pairs with promotions: the flag tells whether those adjusted figures apply.
        /// </summary>
        public bool promotion_applied { get; set; }

        public Promos promotions { get; set; }
        public Discount discount { get; set; }
        public CompRules rules { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Pairs with discount in the same way that promotion_applied pairs with promotions.
        /// </summary>
        public bool discount_applied { get; set; }
        public string promotion_id { get; set; }
        /// <summary>
        /// Holds only a source amount for a mobile top-up quote.
        /// </summary>
        public TopupRate mobile_topup { get; set; }
        public string coupon_code { get; set; }
        public string coupon_title { get; set; }
        public string coupon_message { get; set; }
        public WalletDetails wallet_packet { get; set; }

        public bool source_of_funds { get; set; }
    }
    public class Discount
    {
        public string src_amount { get; set; }
        public string dest_amount { get; set; }
        public string exchange_rate { get; set; }
        public string transfer_fee { get; set; }
        public string payment_gateway_fee { get; set; }
        public string total_due { get; set; }
        public string description { get; set; }
        public string discount_amount { get; set; }
    }
    public class CompRules
    {
        /// <summary>
        /// status is an integer code and restrict a separate boolean. message, title and logo give
        /// the text and image for the compliance error.
        /// </summary>
        public int status { get; set; }
        public bool restrict { get; set; }
        public string message { get; set; }
        public string compliance_error_title { get; set; }
        public string compliance_error_logo { get; set; }
    }

    public class WalletDetails
    {
        /// <summary>
        /// These are doubles, unlike the string amounts elsewhere in the quote, so they can be used
        /// in arithmetic without parsing.
        /// </summary>
        public double wallet_original_amount { get; set; }
        public double wallet_applied_amount { get; set; }
        public string wallet_message { get; set; }
    }
}
