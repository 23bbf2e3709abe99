/*
 * Runs the three-step OAuth 1.0a sign-in with Twitter. GetToken gets a request token;
 * GetAccessToken trades that token and the user's verifier for an access token and user id; and
 * GetUser reads the account with the access token. Each call builds its Authorization header
 * through OAuthBase from the fixed consumer key and secret plus any token pair, and sends it on a
 * new HttpClient. Token replies are split on & and then on =. Every failure is swallowed and
 * returned as null, so callers must check for null before the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ValdaVex.Helpers;
using Newtonsoft.Json;

namespace ValdaVex.Models
{
    public class Twitter
    {
        // The setting VALDAVEX_TWITTER_URL (an environment variable) points sign-in at another
        // address; unset, Twitter's own is used.
        readonly string baseUrl = Environment.GetEnvironmentVariable("VALDAVEX_TWITTER_URL") ?? "https://api.twitter.com/";
        readonly string key = "YOUR_TWITTER_CONSUMER_KEY";
        readonly string secret = "YOUR_TWITTER_CONSUMER_SECRET";
        /// <summary>
        /// Request tokens are asked for with an empty token and token secret, since none exist yet.
        /// </summary>
        public async Task<TwitterToken> GetToken()
        {
            try
            {
                var postUrl = baseUrl + "oauth/request_token";
                OAuthBase oAuth = new OAuthBase();
                var HeaderString = oAuth.GenerateAuthHeader(postUrl, key, secret, "", "", "POST");
                HttpClient httpClient = new HttpClient
                {
                    DefaultRequestHeaders =
                    {
                       {"Authorization",HeaderString }
                    }
                };
                var requestResponse = await httpClient.PostAsync(postUrl, null);
                // The body is form-encoded, so splitting on & yields key=value pairs.
                var response = (await requestResponse.Content.ReadAsStringAsync()).Split('&');
                // Takes the first pair whose text contains "oauth_token" and keeps the part after
                // =. If no pair matches, FirstOrDefault gives null, the Split throws, and the
                // method returns null through the catch.
                var requestToken = response.Where(p => p.Contains("oauth_token")).FirstOrDefault().Split('=')[1];
                var requestSecret = response.Where(p => p.Contains("oauth_token_secret")).FirstOrDefault().Split('=')[1];

                // A token is returned only when both parts are non-blank.
                if (!string.IsNullOrWhiteSpace(requestToken) && !string.IsNullOrWhiteSpace(requestSecret))
                {
                    return new TwitterToken
                    {
                        Token = requestToken,
                        Secret = requestSecret
                    };
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// twitterToken should be the request token from GetToken, and verifier is sent as the form
        /// field oauth_verifier. A null twitterToken throws and yields null.
        /// </summary>
        public async Task<TwitterToken> GetAccessToken(TwitterToken twitterToken, string verifier)
        {
            try
            {
                var postUrl = baseUrl + "oauth/access_token";
                OAuthBase oAuth = new OAuthBase();
                // This header is built with the request token pair, not empty strings.
                var HeaderString = oAuth.GenerateAuthHeader(postUrl, key, secret, twitterToken.Token, twitterToken.Secret, "POST");
                HttpClient httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Add("Authorization", HeaderString);
                var args = new Dictionary<string, string>();
                args.Add("oauth_verifier", verifier);
                var response = (await (await httpClient.PostAsync(postUrl, new FormUrlEncodedContent(args))).Content.ReadAsStringAsync()).Split('&');
                var requestToken = response.Where(p => p.Contains("oauth_token")).FirstOrDefault().Split('=')[1];
                var requestSecret = response.Where(p => p.Contains("oauth_token_secret")).FirstOrDefault().Split('=')[1];
                // user_id is required as well: a reply without it ends in the catch and returns
                // null.
                var userId = response.Where(p => p.Contains("user_id")).FirstOrDefault().Split('=')[1];

                if (!string.IsNullOrWhiteSpace(userId) && !string.IsNullOrWhiteSpace(requestToken) && !string.IsNullOrWhiteSpace(requestSecret))
                {
                    return new TwitterToken
                    {
                        UserId = userId,
                        Token = requestToken,
                        Secret = requestSecret
                    };
                }
            }
            catch { }
            return null;
        }

        public async Task<TwitterUser> GetUser(TwitterToken twitterToken)
        {
            try
            {
                // include_email=true asks for the account's email along with its details.
                var getUrl = baseUrl + "1.1/account/verify_credentials.json?include_email=true";
                OAuthBase oAuth = new OAuthBase();
                var HeaderString = oAuth.GenerateAuthHeader(getUrl, key, secret, twitterToken.Token, twitterToken.Secret, "GET");
                HttpClient httpClient = new HttpClient
                {
                    DefaultRequestHeaders =
                    {
                        {"Authorization",HeaderString }
                    }
                };

                var requestResponse = (await httpClient.GetAsync(getUrl));
                var response = (await requestResponse.Content.ReadAsStringAsync());

                // The body is deserialized whatever the HTTP status, so an error reply can give a
                // TwitterUser with empty fields rather than null.
                return JsonConvert.DeserializeObject<TwitterUser>(response);
            }
            catch { }
            return null;
        }
    }

    /// <summary>
    /// Carries a token pair between the steps; only GetAccessToken fills UserId.
    /// </summary>
    public class TwitterToken
    {
        public string UserId { get; set; }
        public string Token { get; set; }
        public string Secret { get; set; }
    }
}
