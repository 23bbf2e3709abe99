namespace ValdaVex.Models
{
    /// <summary>
    /// The signed-in user as login returns it: session token, profile, links and flags.
    /// privacy_flag is nullable so a missing flag reads as false.
    /// </summary>
    public class UserData
    {
        public string token { get; set; }
        public string client_code { get; set; }
        public string user_id { get; set; }
        public string name { get; set; }
        public string first_name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string country { get; set; }
        public string iso2_code { get; set; }
        public string iso3_code { get; set; }
        public string user_iso_numeric_code { get; set; }
        public string currency { get; set; }
        public string helpline { get; set; }
        public string ticket_id { get; set; }
        public string privacy_url { get; set; }
        public string wallet_url { get; set; }
        public string user_profile_picture { get; set; }
        public int? privacy_flag { get; set; }
        public int rate_flag { get; set; }
        public bool wallet_flag { get; set; }
        public SplashData splash { get; set; }
        public OtpData otp { get; set; }
        public AccountStatus account { get; set; }
    }

    /// <summary>
    /// Whether the account may send; message tells why not.
    /// </summary>
    public class AccountStatus
    {
        public bool status { get; set; }
        public string message { get; set; }
    }
}
