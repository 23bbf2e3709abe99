namespace ValdaVex.Models
{
    /// <summary>
    /// Phone verification state of the signed-in user.
    /// </summary>
    public class OtpData
    {
        public string phone_verified_at { get; set; }
        public string message { get; set; }
        public bool can_skip { get; set; }
        public bool force { get; set; }
        public bool isVerifed { get; set; }
    }
}
