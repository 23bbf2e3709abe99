/*
 * A past or pending payment as received, with its status, amounts, beneficiary and promotion
 * details. StatusName and StatusColorDetails write through to the raw fields and raise events
 * under the raw field names. BeneName shows the nickname for bill payments and top-ups, and
 * TotalDues subtracts a coupon or wallet discount.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace ValdaVex.Models
{
    public class Payment : INotifyPropertyChanged
    {
        public string id { get; set; }
        public string transaction_code { get; set; }
        public string total_due { get; set; }
        public double fee { get; set; }
        public DateTime created_at { get; set; }
        public string status { get; set; }
        public string sending_method { get; set; }
        public string beneficiary_name { get; set; }
        public string beneficiary_first_name { get; set; }
        public string beneficiary_middle_name { get; set; }
        public string beneficiary_last_name { get; set; }
        public string beneficiary_phone { get; set; }
        public string receiving_method { get; set; }
        public string method_masking { get; set; }
        public string station_address { get; set; }
        public string dest_amount { get; set; }
        public string dest_currency { get; set; }
        public string src_amount { get; set; }
        public string src_currency { get; set; }
        public string rate { get; set; }
        public string sending_reason { get; set; }
        public string sender_name { get; set; }
        public string receiving_country { get; set; }
        public string beneficiary_bank_name { get; set; }
        public string beneficiary_bank_branch_name { get; set; }
        public string beneficiary_bank_account { get; set; }
        public string beneficiary_bank_iban { get; set; }
        public string payer_name { get; set; }
        public string notification { get; set; }
        public string invoice_url { get; set; }
        public string status_name { get; set; }
        public string status_code { get; set; }
        public string status_color { get; set; }
        public string status_description { get; set; }
        public string mno_name { get; set; }
        public string consumer_id { get; set; }
        public string coupon_id { get; set; }
        /// <summary>
        /// Starts as an empty PartnerReference, so it stays non-null until something assigns it.
        /// </summary>
        public PartnerReference transaction_details { get; set; } = new PartnerReference();
        public string nick { get; set; }
        public string payagain_message { get; set; }
        public ColorDetails color_details { get; set; }
        public PromoData promotion { get; set; }
        public bool can_edit_beneficiary { get; set; }
        public bool middle_name_decision { get; set; }

        /// <summary>
        /// The change events use the raw field names (status_name, color_details), not the wrapper
        /// names. Bindings must target those names to refresh.
        /// </summary>
        public string StatusName { get { return status_name; } set { status_name = value; OnPopertyChanged("status_name"); } }
        public ColorDetails StatusColorDetails { get { return color_details; } set { color_details = value; OnPopertyChanged("color_details"); } }
        public string BeneName
        {
            get
            {
                // receiving_method must not be null, or ToLower throws. For "Bill Payment" or
                // "mobile topup" in any letter case the getter returns nick; otherwise it returns
                // beneficiary_name.
                return (new string[2] { "bill payment", "mobile topup" }).Contains(receiving_method.ToLower()) ? nick : beneficiary_name;
            }
            // The setter always writes beneficiary_name, even when the getter would show nick, and
            // it notifies under both names.
            set
            {
                beneficiary_name = value;
                OnPopertyChanged("beneficiary_name");
                OnPopertyChanged("BeneName");
            }
        }
        /// <summary>
        /// True only when status_code is exactly "T008", compared case-sensitively. A null
        /// status_code throws.
        /// </summary>
        public bool InfoVisibility { get { return status_code.Equals("T008"); } }
        public string TotalDues
        {
            get
            {
                try
                {
                    // Null-conditional checks skip the discount when promotion is null. The
                    // discount applies only when coupon or wallet is true.
                    if (promotion?.coupon == true || promotion?.wallet == true)
                    {
                        // total_due is parsed with the invariant culture, so "100.50" minus a
                        // discount of 10 gives 90.5. The result is formatted with the current
                        // culture. A failure, such as unparseable text or null details, falls
                        // through to the raw value.
                        var totalDues = double.Parse(total_due, CultureInfo.InvariantCulture) - promotion.details.discount;
                        return totalDues.ToString();
                    }
                }
                catch
                {

                }
                // Returned unchanged when no coupon or wallet applies or when the calculation
                // failed.
                return total_due;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPopertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
    public class PartnerReference
    {
        public string description { get; set; }
        public string code { get; set; }
        public bool timeline { get; set; }
    }
    public class PromoDetails
    {
        /// <summary>
        /// This is the amount TotalDues subtracts from total_due.
        /// </summary>
        public double discount { get; set; }
        public bool is_fee { get; set; }
        public Discount orginal_prices { get; set; }
    }

    /// <summary>
    /// Only coupon and wallet decide whether TotalDues applies details.discount; the promotion flag
    /// is not checked there.
    /// </summary>
    public class PromoData
    {
        public bool coupon { get; set; }
        public bool wallet { get; set; }
        public bool promotion { get; set; }
        public PromoDetails details { get; set; }
    }
}
