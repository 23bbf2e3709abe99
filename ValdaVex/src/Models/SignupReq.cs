/*
 * Request body for creating an account, by email and password or through a provider. It carries
 * contact and name details, a referral, the promotion choice, device data and campaign-tracking
 * fields.
 */
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class SignupReq
    {
        public string email { get; set; }

        public string phone { get; set; }

        public string country_iso_code { get; set; }

        public string password { get; set; }

        public string password_confirmation { get; set; }

        public string send_to { get; set; }

        /// <summary>
        /// An int rather than a bool carries the promotion choice.
        /// </summary>
        public int promotion_flag { get; set; }

        public string referral_code { get; set; }

        public string app_token { get; set; }

        public string first_name { get; set; }

        public string last_name { get; set; }

        public string provider_id { get; set; }

        public string provider { get; set; }

        /// <summary>
        /// Typed as object, so any serialisable value can be attached.
        /// </summary>
        public object payload { get; set; }

        public DeviceData device_info { get; set; }

        public string utm_campaign { get; set; }

        public string utm_content { get; set; }

        public string utm_medium { get; set; }

        public string utm_source { get; set; }

        public string utm_term { get; set; }

        public string referrer_domain { get; set; }

        public string referral_url { get; set; }
    }
}
