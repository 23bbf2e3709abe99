/*
 * Reply to a payment request, naming the gateway and redirect, with flags and saved-card choices.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ValdaVex.Models
{
    public class PaymentResponse
    {
        public string gateway { get; set; }
        public string payment_processing_message { get; set; }
        public bool fetch_details_on_success { get; set; }
        public string redirect { get; set; }
        /// <summary>
        /// JRaw keeps form_data as unparsed JSON text rather than a typed object.
        /// </summary>
        public JRaw form_data { get; set; }
        public bool card_decision { get; set; }
        public List<CardData> card_data { get; set; }
    }
}
