/*
 * Each call makes a fresh nonce and Unix timestamp, so two headers for the same request differ.
 * The oauth_ parameters and the url's query pairs are encoded and sorted into one string. That
 * string is joined with the method and the normalized url into the base string that HMAC-SHA1
 * signs. The signature is then added to the oauth_ parameters, which alone form the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ValdaVex.Models
{
    /// <summary>
    /// Builds the OAuth 1.0a Authorization header (HMAC-SHA1) for one request. Query parameters of
    /// the url are signed; a form body is not.
    /// </summary>
    public class OAuthBase
    {
        public string GenerateAuthHeader(string url, string consumerKey, string consumerSecret, string token, string tokenSecret, string httpMethod)
        {
            var uri = new Uri(url);
            var oauthParams = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "oauth_consumer_key", consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() },
                { "oauth_version", "1.0" }
            };
            // An empty token (before the request token exists) is left out of the header.
            if (!string.IsNullOrEmpty(token))
                oauthParams.Add("oauth_token", token);

            // Keys and values are encoded before sorting, because the base string is ordered by
            // encoded values.
            var signed = oauthParams.Select(p => new KeyValuePair<string, string>(Encode(p.Key), Encode(p.Value))).ToList();
            foreach (var pair in uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                // A pair with no "=" gets an empty value; query parts are unescaped first so they
                // are not encoded twice.
                signed.Add(new KeyValuePair<string, string>(Encode(Uri.UnescapeDataString(parts[0])), Encode(parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : "")));
            }
            // Duplicate keys are ordered by value, so a=2&a=1 is signed as a=1&a=2.
            var parameters = string.Join("&", signed.OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));

            var baseUrl = uri.Scheme.ToLowerInvariant() + "://" + uri.Host.ToLowerInvariant() + (uri.IsDefaultPort ? "" : ":" + uri.Port) + uri.AbsolutePath;
            var baseString = httpMethod.ToUpperInvariant() + "&" + Encode(baseUrl) + "&" + Encode(parameters);
            // A null token secret gives a key ending in "&".
            var signingKey = Encode(consumerSecret) + "&" + Encode(tokenSecret ?? "");

            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(signingKey)))
            {
                oauthParams.Add("oauth_signature", Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString))));
            }

            return "OAuth " + string.Join(", ", oauthParams.Select(p => Encode(p.Key) + "=\"" + Encode(p.Value) + "\""));
        }

        /// <summary>
        /// RFC 3986 percent-encoding: everything but letters, digits and "-._~".
        /// </summary>
        static string Encode(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
