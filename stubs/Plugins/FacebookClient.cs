// Stands in for Plugin.FacebookClient (Facebook sign-in). There is no Facebook account on the stand-in phone: a login
// is not completed (Canceled), and user data cannot be had without a login (Unauthorized).
using System;
using System.Threading.Tasks;
using Plugin.FacebookClient.Abstractions;

namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus
    {
        Canceled,
        Unauthorized,
        Completed
    }

    public class FacebookResponse<T>
    {
        public FacebookResponse(FacebookActionStatus status, T data)
        {
            Status = status;
            Data = data;
        }

        public FacebookActionStatus Status { get; }
        public T Data { get; }
    }

    public static class CrossFacebookClient
    {
        static readonly Lazy<IFacebookClient> implementation = new Lazy<IFacebookClient>(() => new FacebookClientStandIn());

        public static IFacebookClient Current => implementation.Value;
    }

    internal class FacebookClientStandIn : IFacebookClient
    {
        /// <summary>
        /// Always answers Canceled with false and ignores permissions, whereas the real plugin
        /// opens Facebook's login flow.
        /// </summary>
        public Task<FacebookResponse<bool>> LoginAsync(string[] permissions)
        {
            Console.WriteLine("FacebookClient: login not completed (canceled)");
            return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Canceled, false));
        }

        /// <summary>
        /// Always answers Unauthorized with null data, whatever fields are asked for.
        /// </summary>
        public Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions)
        {
            Console.WriteLine("FacebookClient: user data refused, not logged in");
            return Task.FromResult(new FacebookResponse<string>(FacebookActionStatus.Unauthorized, null));
        }
    }
}

namespace Plugin.FacebookClient.Abstractions
{
    public interface IFacebookClient
    {
        Task<FacebookResponse<bool>> LoginAsync(string[] permissions);
        Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions);
    }
}
