// Stands in for Plugin.GoogleClient (Google sign-in). There is no Google account on the stand-in phone: a sign-in
// attempt is not completed (Canceled) and never gives a signed-in user.
using System;
using System.Threading.Tasks;
using Plugin.GoogleClient.Shared;

namespace Plugin.GoogleClient.Shared
{
    public enum GoogleActionStatus
    {
        Canceled,
        Completed
    }

    public class GoogleUser
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
    }

    public class GoogleResponse<T>
    {
        public GoogleResponse(T data, GoogleActionStatus status)
        {
            Data = data;
            Status = status;
        }

        public T Data { get; }
        public GoogleActionStatus Status { get; }
    }

    public interface IGoogleClientManager
    {
        Task<GoogleResponse<GoogleUser>> LoginAsync();
    }
}

namespace Plugin.GoogleClient
{
    public static class CrossGoogleClient
    {
        static readonly Lazy<IGoogleClientManager> implementation =
            new Lazy<IGoogleClientManager>(() => new GoogleClientStandIn());

        public static IGoogleClientManager Current => implementation.Value;
    }

    internal class GoogleClientStandIn : IGoogleClientManager
    {
        /// <summary>
        /// No sign-in screen appears, unlike the real plugin; the canceled answer with null Data
        /// returns at once.
        /// </summary>
        public Task<GoogleResponse<GoogleUser>> LoginAsync()
        {
            Console.WriteLine("GoogleClient: sign-in not completed (canceled)");
            return Task.FromResult(new GoogleResponse<GoogleUser>(null, GoogleActionStatus.Canceled));
        }
    }
}
