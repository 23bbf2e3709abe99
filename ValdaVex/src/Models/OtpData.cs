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
        bool verified;
        /// <summary>
        /// Verified as the server says, or once a verification time is set (VerifyOTPPage sets it
        /// after a right code).
        /// </summary>
        public bool isVerifed { get => verified || !string.IsNullOrEmpty(phone_verified_at); set => verified = value; }
    }
}
