/*
 * Holds a payment's details as received, plus a utility nickname and a timeline of steps, grouped
 * under LastPaymentData. GetDate reformats the raw transaction date for display and falls back to
 * the raw text when it cannot be parsed.
 */
using System;
using System.Collections.Generic;

namespace ValdaVex.Models
{
    public class LastPayment
    {
        public string p_currency_symbol { get; set; }
        public string agent_cur { get; set; }
        public string c_name { get; set; }
        public string p_s_payment_no { get; set; }
        public double p_total_due { get; set; }
        public double? discount { get; set; }
        public string transaction_date { get; set; }
        public string p_b_name { get; set; }
        public string p_amount { get; set; }
        public string p_status { get; set; }

        public string GetDate()
        {
            try
            {
                // Parsing uses the current culture, and the output uses a 12-hour clock, so a time
                // of 14:07:09 comes out as 02:07:09 PM.
                var date = DateTime.Parse(transaction_date);
                return date.ToString("dd MMM, yyyy hh:mm:ss tt");
            }
            catch { }

            // Reached only when parsing threw, including on null, so callers get the original
            // string back unchanged.
            return transaction_date;
        }
    }

    public class LastPaymentData
    {
        public LastPayment transaction_details { get; set; }
        public UtilityData utility { get; set; }
        public List<TimelineData> timeline { get; set; }
    }
    public class UtilityData
    {
        public string consumer_nick { get; set; }
    }
    public class Timeline
    {
        public List<TimelineData> timeline { get; set; }
    }
}
