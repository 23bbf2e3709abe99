// Stands in for Plugin.Fingerprint (biometric sign-in). The stand-in phone has no fingerprint or face sensor:
// the authentication type is None, it is not available, and an authentication attempt does not succeed.
using System;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint.Abstractions
{
    public enum AuthenticationType
    {
        None,
        Fingerprint,
        Face
    }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
        public bool AllowAlternativeAuthentication { get; set; }
        public string CancelTitle { get; set; }
        public bool ConfirmationRequired { get; set; }
    }

    public class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResult(bool authenticated)
        {
            Authenticated = authenticated;
        }

        public bool Authenticated { get; }
    }

    public interface IFingerprint
    {
        Task<AuthenticationType> GetAuthenticationTypeAsync();
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        static readonly Lazy<IFingerprint> implementation = new Lazy<IFingerprint>(() => new FingerprintStandIn());

        public static IFingerprint Current => implementation.Value;
    }

    internal class FingerprintStandIn : IFingerprint
    {
        public Task<AuthenticationType> GetAuthenticationTypeAsync() => Task.FromResult(AuthenticationType.None);

        /// <summary>
        /// Always false, flag ignored; the real plugin checks the device, counting passcode
        /// fallback when asked.
        /// </summary>
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(false);

        /// <summary>
        /// No dialog appears; only the title is read, for the log, where the real plugin prompts
        /// with title and reason.
        /// </summary>
        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
        {
            Console.WriteLine("Fingerprint: no sensor, \"" + authRequestConfig?.Title + "\" not authenticated");
            return Task.FromResult(new FingerprintAuthenticationResult(false));
        }
    }
}
